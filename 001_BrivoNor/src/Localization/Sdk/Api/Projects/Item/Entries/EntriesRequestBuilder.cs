using Microsoft.Kiota.Abstractions;
using Microsoft.Kiota.Abstractions.Serialization;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Localization.Sdk.Api.Projects.Item.Entries {
    /// <summary>
    /// Builds and executes requests for operations under \api\projects\{projectId}\entries
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
    public class EntriesRequestBuilder : global::Microsoft.Kiota.Abstractions.BaseRequestBuilder
    {
        /// <summary>
        /// Gets an item from the Localization.Sdk.api.projects.item.entries.item collection
        /// </summary>
        /// <param name="position">Unique identifier of the item</param>
        /// <returns>A <see cref="global::Localization.Sdk.Api.Projects.Item.Entries.Item.WithEntryItemRequestBuilder"/></returns>
        public global::Localization.Sdk.Api.Projects.Item.Entries.Item.WithEntryItemRequestBuilder this[Guid position]
        {
            get
            {
                var urlTplParams = new Dictionary<string, object>(PathParameters);
                urlTplParams.Add("entryId", position);
                return new global::Localization.Sdk.Api.Projects.Item.Entries.Item.WithEntryItemRequestBuilder(urlTplParams, RequestAdapter);
            }
        }
        /// <summary>
        /// Gets an item from the Localization.Sdk.api.projects.item.entries.item collection
        /// </summary>
        /// <param name="position">Unique identifier of the item</param>
        /// <returns>A <see cref="global::Localization.Sdk.Api.Projects.Item.Entries.Item.WithEntryItemRequestBuilder"/></returns>
        [Obsolete("This indexer is deprecated and will be removed in the next major version. Use the one with the typed parameter instead.")]
        public global::Localization.Sdk.Api.Projects.Item.Entries.Item.WithEntryItemRequestBuilder this[string position]
        {
            get
            {
                var urlTplParams = new Dictionary<string, object>(PathParameters);
                if (!string.IsNullOrWhiteSpace(position))
                {
                    urlTplParams.Add("entryId", position);
                }
                return new global::Localization.Sdk.Api.Projects.Item.Entries.Item.WithEntryItemRequestBuilder(urlTplParams, RequestAdapter);
            }
        }
        /// <summary>
        /// Instantiates a new <see cref="global::Localization.Sdk.Api.Projects.Item.Entries.EntriesRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="pathParameters">Path parameters for the request</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public EntriesRequestBuilder(Dictionary<string, object> pathParameters, global::Microsoft.Kiota.Abstractions.IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/projects/{projectId}/entries", pathParameters)
        {
        }
        /// <summary>
        /// Instantiates a new <see cref="global::Localization.Sdk.Api.Projects.Item.Entries.EntriesRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="rawUrl">The raw URL to use for the request builder.</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public EntriesRequestBuilder(string rawUrl, global::Microsoft.Kiota.Abstractions.IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/projects/{projectId}/entries", rawUrl)
        {
        }
        /// <summary>
        /// Creates a new translation entry within the specified group.<br /><br />The entry key must be unique within the group for the given language.<br />Initial values can be provided for specific languages or context variants.
        /// </summary>
        /// <param name="body">Entry creation parameters</param>
        /// <param name="cancellationToken">Cancellation token to use when cancelling requests</param>
        /// <param name="requestConfiguration">Configuration for the request such as headers, query parameters, and middleware options.</param>
        /// <returns>A <see cref="global::Localization.Sdk.Models.EntryResponse"/></returns>
        /// <exception cref="global::Localization.Sdk.Models.ProblemDetails">When receiving a 409 status code</exception>
#if NETSTANDARD2_1_OR_GREATER || NETCOREAPP3_1_OR_GREATER
#nullable enable
        public async global::System.Threading.Tasks.Task<global::Localization.Sdk.Models.EntryResponse?> PostAsync(global::Localization.Sdk.Models.CreateEntryRequest body, Action<global::Microsoft.Kiota.Abstractions.RequestConfiguration<global::Microsoft.Kiota.Abstractions.DefaultQueryParameters>>? requestConfiguration = default, CancellationToken cancellationToken = default)
        {
#nullable restore
#else
        public async Task<global::Localization.Sdk.Models.EntryResponse> PostAsync(global::Localization.Sdk.Models.CreateEntryRequest body, Action<global::Microsoft.Kiota.Abstractions.RequestConfiguration<global::Microsoft.Kiota.Abstractions.DefaultQueryParameters>> requestConfiguration = default, CancellationToken cancellationToken = default)
        {
#endif
            _ = body ?? throw new ArgumentNullException(nameof(body));
            var requestInfo = ToPostRequestInformation(body, requestConfiguration);
            var errorMapping = new Dictionary<string, global::Microsoft.Kiota.Abstractions.Serialization.ParsableFactory<global::Microsoft.Kiota.Abstractions.Serialization.IParsable>>
            {
                {"409", global::Localization.Sdk.Models.ProblemDetails.CreateFromDiscriminatorValue},
            };
            return await RequestAdapter.SendAsync<global::Localization.Sdk.Models.EntryResponse>(requestInfo, global::Localization.Sdk.Models.EntryResponse.CreateFromDiscriminatorValue, errorMapping, cancellationToken);
        }
        /// <summary>
        /// Creates a new translation entry within the specified group.<br /><br />The entry key must be unique within the group for the given language.<br />Initial values can be provided for specific languages or context variants.
        /// </summary>
        /// <param name="body">Entry creation parameters</param>
        /// <param name="requestConfiguration">Configuration for the request such as headers, query parameters, and middleware options.</param>
        /// <returns>A <see cref="global::Microsoft.Kiota.Abstractions.RequestInformation"/></returns>
#if NETSTANDARD2_1_OR_GREATER || NETCOREAPP3_1_OR_GREATER
#nullable enable
        public global::Microsoft.Kiota.Abstractions.RequestInformation ToPostRequestInformation(global::Localization.Sdk.Models.CreateEntryRequest body, Action<global::Microsoft.Kiota.Abstractions.RequestConfiguration<global::Microsoft.Kiota.Abstractions.DefaultQueryParameters>>? requestConfiguration = default)
        {
#nullable restore
#else
        public global::Microsoft.Kiota.Abstractions.RequestInformation ToPostRequestInformation(global::Localization.Sdk.Models.CreateEntryRequest body, Action<global::Microsoft.Kiota.Abstractions.RequestConfiguration<global::Microsoft.Kiota.Abstractions.DefaultQueryParameters>> requestConfiguration = default)
        {
#endif
            _ = body ?? throw new ArgumentNullException(nameof(body));
            var requestInfo = new global::Microsoft.Kiota.Abstractions.RequestInformation(global::Microsoft.Kiota.Abstractions.Method.POST, UrlTemplate, PathParameters);
            requestInfo.Configure(requestConfiguration);
            requestInfo.Headers.TryAdd("Accept", "application/json, text/plain;q=0.9");
            requestInfo.SetContentFromParsable(RequestAdapter, "application/json", body);
            return requestInfo;
        }
        /// <summary>
        /// Returns a request builder with the provided arbitrary URL. Using this method means any other path or query parameters are ignored.
        /// </summary>
        /// <returns>A <see cref="global::Localization.Sdk.Api.Projects.Item.Entries.EntriesRequestBuilder"/></returns>
        /// <param name="rawUrl">The raw URL to use for the request builder.</param>
        public global::Localization.Sdk.Api.Projects.Item.Entries.EntriesRequestBuilder WithUrl(string rawUrl)
        {
            return new global::Localization.Sdk.Api.Projects.Item.Entries.EntriesRequestBuilder(rawUrl, RequestAdapter);
        }
        /// <summary>
        /// Configuration for the request such as headers, query parameters, and middleware options.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
        [Obsolete("This class is deprecated. Please use the generic RequestConfiguration class generated by the generator.")]
        public class EntriesRequestBuilderPostRequestConfiguration : global::Microsoft.Kiota.Abstractions.RequestConfiguration<global::Microsoft.Kiota.Abstractions.DefaultQueryParameters>
        {
        }
    }
}
