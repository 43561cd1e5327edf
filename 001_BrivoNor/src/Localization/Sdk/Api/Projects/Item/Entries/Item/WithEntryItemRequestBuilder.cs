#pragma warning disable CS0618
using Localization.Sdk.Api.Projects.Item.Entries.Item.Translations;
using Localization.Sdk.Models;
using Microsoft.Kiota.Abstractions;
using Microsoft.Kiota.Abstractions.Serialization;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
namespace Localization.Sdk.Api.Projects.Item.Entries.Item
{
#pragma warning disable CS0618
    /// <summary>
    /// Builds and executes requests for operations under \api\projects\{projectId}\entries\{entryId}
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Kiota", "1.0.0")]
    public class WithEntryItemRequestBuilder : BaseRequestBuilder
    {
        /// <summary>The translations property</summary>
        public global::Localization.Sdk.Api.Projects.Item.Entries.Item.Translations.TranslationsRequestBuilder Translations
        {
            // Each read builds a fresh translations builder over the same path parameters, so it
            // carries this entry's projectId and entryId.
            get => new global::Localization.Sdk.Api.Projects.Item.Entries.Item.Translations.TranslationsRequestBuilder(PathParameters, RequestAdapter);
        }

        /// <summary>
        /// Instantiates a new <see cref="Localization.Sdk.Api.Projects.Item.Entries.Item.WithEntryItemRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="pathParameters">Path parameters for the request</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public WithEntryItemRequestBuilder(Dictionary<string, object> pathParameters, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/projects/{projectId}/entries/{entryId}{?version*}", pathParameters)
        {
        }
        /// <summary>
        /// Deletes an entry by ID.
        /// </summary>
        /// <param name="cancellationToken">Cancellation token to use when cancelling requests</param>
        /// <param name="requestConfiguration">Configuration for the request such as headers, query parameters, and middleware options.</param>
        /// <exception cref="global::Localization.Sdk.Models.ProblemDetails">When receiving a 409 status code</exception>
        public async Task DeleteAsync(Action<RequestConfiguration<global::Localization.Sdk.Api.Projects.Item.Entries.Item.WithEntryItemRequestBuilder.WithEntryItemRequestBuilderDeleteQueryParameters>>? requestConfiguration = default, CancellationToken cancellationToken = default)
        {
            #pragma warning disable CS0618
            // The request is built first so that a null configuration still yields the DELETE
            // template with the entry path filled in.
            var requestInfo = ToDeleteRequestInformation(requestConfiguration);
            // Only a 409 response is mapped to a typed ProblemDetails error; other failing
            // statuses go through the adapter's default error handling.
            var errorMapping = new Dictionary<string, ParsableFactory<IParsable>>
            {
                { "409", global::Localization.Sdk.Models.ProblemDetails.CreateFromDiscriminatorValue },
            };
            // No body is read back; a successful delete returns nothing, and ConfigureAwait(false)
            // keeps the continuation off the Unity main thread context.
            await RequestAdapter.SendNoContentAsync(requestInfo, errorMapping, cancellationToken).ConfigureAwait(false);
            #pragma warning restore CS0618
        }
        /// <summary>
        /// Updates the primary text of an entry. This will affect all languages that use the primary text as a fallback. If you want to set a specific translation instead, use the specific translation endpoint.
        /// </summary>
        /// <returns>A <see cref="global::Localization.Sdk.Models.EntryResponse"/></returns>
        /// <param name="body">The request body</param>
        /// <param name="cancellationToken">Cancellation token to use when cancelling requests</param>
        /// <param name="requestConfiguration">Configuration for the request such as headers, query parameters, and middleware options.</param>
        /// <exception cref="global::System.ArgumentNullException">When <paramref name="body"/> is <c>null</c></exception>
        /// <exception cref="global::Localization.Sdk.Models.ProblemDetails">When receiving a 409 status code</exception>
        public async Task<global::Localization.Sdk.Models.EntryResponse?> PutAsync(global::Localization.Sdk.Models.UpdateEntryRequest body, Action<RequestConfiguration<DefaultQueryParameters>>? requestConfiguration = default, CancellationToken cancellationToken = default)
        {
            // A null body fails here, before any request is built or sent.
            _ = body ?? throw new ArgumentNullException(nameof(body));
            #pragma warning disable CS0618
            // The PUT request carries the body serialized as JSON, built by the same method
            // callers can use to inspect the request without sending it.
            var requestInfo = ToPutRequestInformation(body, requestConfiguration);
            // A 409 is deserialized into ProblemDetails and thrown; the caller must catch it to
            // see the conflict details.
            var errorMapping = new Dictionary<string, ParsableFactory<IParsable>>
            {
                { "409", global::Localization.Sdk.Models.ProblemDetails.CreateFromDiscriminatorValue },
            };
            // The result can be null when the service answers with no content, so callers must
            // check before reading the entry.
            return await RequestAdapter.SendAsync<global::Localization.Sdk.Models.EntryResponse>(requestInfo, global::Localization.Sdk.Models.EntryResponse.CreateFromDiscriminatorValue, errorMapping, cancellationToken).ConfigureAwait(false);
            #pragma warning restore CS0618
        }
        /// <summary>
        /// Deletes an entry by ID.
        /// </summary>
        /// <returns>A <see cref="RequestInformation"/></returns>
        /// <param name="requestConfiguration">Configuration for the request such as headers, query parameters, and middleware options.</param>
        public RequestInformation ToDeleteRequestInformation(Action<RequestConfiguration<global::Localization.Sdk.Api.Projects.Item.Entries.Item.WithEntryItemRequestBuilder.WithEntryItemRequestBuilderDeleteQueryParameters>>? requestConfiguration = default)
        {
            #pragma warning disable CS0618
            // Path parameters come from the builder; the optional version query value is added
            // only by the configuration callback below.
            var requestInfo = new RequestInformation(Method.DELETE, UrlTemplate, PathParameters);
            // Configuration is applied before the Accept header, and TryAdd leaves any Accept
            // header the callback already set in place.
            requestInfo.Configure(requestConfiguration);
            // JSON is preferred and plain text accepted at lower weight, so error bodies in either
            // form can be read.
            requestInfo.Headers.TryAdd("Accept", "application/json, text/plain;q=0.9");
            return requestInfo;
            #pragma warning restore CS0618
        }
        /// <summary>
        /// Updates the primary text of an entry. This will affect all languages that use the primary text as a fallback. If you want to set a specific translation instead, use the specific translation endpoint.
        /// </summary>
        /// <returns>A <see cref="RequestInformation"/></returns>
        /// <param name="body">The request body</param>
        /// <param name="requestConfiguration">Configuration for the request such as headers, query parameters, and middleware options.</param>
        /// <exception cref="global::System.ArgumentNullException">When <paramref name="body"/> is <c>null</c></exception>
        public RequestInformation ToPutRequestInformation(global::Localization.Sdk.Models.UpdateEntryRequest body, Action<RequestConfiguration<DefaultQueryParameters>>? requestConfiguration = default)
        {
            // This check repeats the one in PutAsync because this method is public and can be
            // called on its own.
            _ = body ?? throw new ArgumentNullException(nameof(body));
            #pragma warning disable CS0618
            // Same URL template as DELETE; the optional version query segment stays empty since
            // PUT uses default query parameters.
            var requestInfo = new RequestInformation(Method.PUT, UrlTemplate, PathParameters);
            requestInfo.Configure(requestConfiguration);
            requestInfo.Headers.TryAdd("Accept", "application/json, text/plain;q=0.9");
            // Content is set last, after configuration, so the JSON content type is not replaced
            // by headers from the callback.
            requestInfo.SetContentFromParsable(RequestAdapter, "application/json", body);
            return requestInfo;
            #pragma warning restore CS0618
        }
        /// <summary>
        /// Returns a request builder with the provided arbitrary URL. Using this method means any other path or query parameters are ignored.
        /// </summary>
        /// <returns>A <see cref="global::Localization.Sdk.Api.Projects.Item.Entries.Item.WithEntryItemRequestBuilder"/></returns>
        /// <param name="rawUrl">The raw URL to use for the request builder.</param>
        public global::Localization.Sdk.Api.Projects.Item.Entries.Item.WithEntryItemRequestBuilder WithUrl(string rawUrl)
        {
            // The raw URL replaces the template entirely; projectId, entryId and version held by
            // this builder are not carried over.
            return new global::Localization.Sdk.Api.Projects.Item.Entries.Item.WithEntryItemRequestBuilder(rawUrl, RequestAdapter);
        }
        /// <summary>
        /// Instantiates a new <see cref="Localization.Sdk.Api.Projects.Item.Entries.Item.WithEntryItemRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="rawUrl">The raw URL to use for the request builder.</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public WithEntryItemRequestBuilder(string rawUrl, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/projects/{projectId}/entries/{entryId}{?version*}", rawUrl)
        {
        }
        /// <summary>
        /// Configuration for the request such as headers, query parameters, and middleware options.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Kiota", "1.0.0")]
    #pragma warning disable CS1591
        #pragma warning disable CS0618
        [Obsolete("This class is deprecated. Please use the generic RequestConfiguration class generated by the generator.")]
        public class WithEntryItemRequestBuilderDeleteRequestConfiguration : RequestConfiguration<global::Localization.Sdk.Api.Projects.Item.Entries.Item.WithEntryItemRequestBuilder.WithEntryItemRequestBuilderDeleteQueryParameters>
        {
            /// <summary>
            /// Kept only for callers still using the per-operation configuration type; it adds
            /// nothing to the generic base.
            /// </summary>
            public WithEntryItemRequestBuilderDeleteRequestConfiguration() : base()
            {
            }
        }
    #pragma warning restore CS1591
        #pragma warning restore CS0618
        /// <summary>
        /// Configuration for the request such as headers, query parameters, and middleware options.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Kiota", "1.0.0")]
    #pragma warning disable CS1591
        #pragma warning disable CS0618
        [Obsolete("This class is deprecated. Please use the generic RequestConfiguration class generated by the generator.")]
        public class WithEntryItemRequestBuilderPutRequestConfiguration : RequestConfiguration<DefaultQueryParameters>
        {
            public WithEntryItemRequestBuilderPutRequestConfiguration() : base()
            {
            }
        }
    #pragma warning restore CS1591
        #pragma warning restore CS0618

        /// <summary>
        /// Configuration for the request such as headers, query parameters, and middleware options.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Kiota", "1.0.0")]
        #pragma warning disable CS1591
        public class WithEntryItemRequestBuilderDeleteQueryParameters 
        #pragma warning restore CS1591
        {
        #pragma warning disable CS0618
            /// <summary>
            /// Access next version instead of latest
            /// </summary>
            [QueryParameter("version")]
            public Guid? Version { get; set; }
        #pragma warning restore CS0618
        }
    }
}
#pragma warning restore CS0618
