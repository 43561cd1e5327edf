using Microsoft.Kiota.Abstractions;
using Microsoft.Kiota.Abstractions.Serialization;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Localization.Sdk.Api.Projects.Item.Import {
    /// <summary>
    /// Builds and executes requests for operations under \api\projects\{projectId}\import
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
    public class ImportRequestBuilder : global::Microsoft.Kiota.Abstractions.BaseRequestBuilder
    {
        /// <summary>
        /// Instantiates a new <see cref="global::Localization.Sdk.Api.Projects.Item.Import.ImportRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="pathParameters">Path parameters for the request</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public ImportRequestBuilder(Dictionary<string, object> pathParameters, global::Microsoft.Kiota.Abstractions.IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/projects/{projectId}/import{?groupId*}", pathParameters)
        {
        }
        /// <summary>
        /// Instantiates a new <see cref="global::Localization.Sdk.Api.Projects.Item.Import.ImportRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="rawUrl">The raw URL to use for the request builder.</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public ImportRequestBuilder(string rawUrl, global::Microsoft.Kiota.Abstractions.IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/projects/{projectId}/import{?groupId*}", rawUrl)
        {
        }
        /// <summary>
        /// Imports translation entries into the project.<br />Supports Unity, Gettext, and Raw JSON formats, auto-detected by default.
        /// </summary>
        /// <param name="body">Entries to import</param>
        /// <param name="cancellationToken">Cancellation token to use when cancelling requests</param>
        /// <param name="requestConfiguration">Configuration for the request such as headers, query parameters, and middleware options.</param>
        /// <returns>A <see cref="global::Localization.Sdk.Models.ProjectResponse"/></returns>
        /// <exception cref="global::Localization.Sdk.Models.ProblemDetails">When receiving a 400 status code</exception>
        /// <exception cref="global::Localization.Sdk.Models.ProblemDetails">When receiving a 404 status code</exception>
        /// <exception cref="global::Localization.Sdk.Models.ProblemDetails">When receiving a 409 status code</exception>
#if NETSTANDARD2_1_OR_GREATER || NETCOREAPP3_1_OR_GREATER
#nullable enable
        public async global::System.Threading.Tasks.Task<global::Localization.Sdk.Models.ProjectResponse?> PostAsync(global::Microsoft.Kiota.Abstractions.Serialization.UntypedNode body, Action<global::Microsoft.Kiota.Abstractions.RequestConfiguration<global::Localization.Sdk.Api.Projects.Item.Import.ImportRequestBuilder.ImportRequestBuilderPostQueryParameters>>? requestConfiguration = default, CancellationToken cancellationToken = default)
        {
#nullable restore
#else
        public async Task<global::Localization.Sdk.Models.ProjectResponse> PostAsync(global::Microsoft.Kiota.Abstractions.Serialization.UntypedNode body, Action<global::Microsoft.Kiota.Abstractions.RequestConfiguration<global::Localization.Sdk.Api.Projects.Item.Import.ImportRequestBuilder.ImportRequestBuilderPostQueryParameters>> requestConfiguration = default, CancellationToken cancellationToken = default)
        {
#endif
            _ = body ?? throw new ArgumentNullException(nameof(body));
            var requestInfo = ToPostRequestInformation(body, requestConfiguration);
            var errorMapping = new Dictionary<string, global::Microsoft.Kiota.Abstractions.Serialization.ParsableFactory<global::Microsoft.Kiota.Abstractions.Serialization.IParsable>>
            {
                {"400", global::Localization.Sdk.Models.ProblemDetails.CreateFromDiscriminatorValue},
                {"404", global::Localization.Sdk.Models.ProblemDetails.CreateFromDiscriminatorValue},
                {"409", global::Localization.Sdk.Models.ProblemDetails.CreateFromDiscriminatorValue},
            };
            return await RequestAdapter.SendAsync<global::Localization.Sdk.Models.ProjectResponse>(requestInfo, global::Localization.Sdk.Models.ProjectResponse.CreateFromDiscriminatorValue, errorMapping, cancellationToken);
        }
        /// <summary>
        /// Imports translation entries into the project.<br />Supports Unity, Gettext, and Raw JSON formats, auto-detected by default.
        /// </summary>
        /// <param name="body">Entries to import</param>
        /// <param name="requestConfiguration">Configuration for the request such as headers, query parameters, and middleware options.</param>
        /// <returns>A <see cref="global::Microsoft.Kiota.Abstractions.RequestInformation"/></returns>
#if NETSTANDARD2_1_OR_GREATER || NETCOREAPP3_1_OR_GREATER
#nullable enable
        public global::Microsoft.Kiota.Abstractions.RequestInformation ToPostRequestInformation(global::Microsoft.Kiota.Abstractions.Serialization.UntypedNode body, Action<global::Microsoft.Kiota.Abstractions.RequestConfiguration<global::Localization.Sdk.Api.Projects.Item.Import.ImportRequestBuilder.ImportRequestBuilderPostQueryParameters>>? requestConfiguration = default)
        {
#nullable restore
#else
        public global::Microsoft.Kiota.Abstractions.RequestInformation ToPostRequestInformation(global::Microsoft.Kiota.Abstractions.Serialization.UntypedNode body, Action<global::Microsoft.Kiota.Abstractions.RequestConfiguration<global::Localization.Sdk.Api.Projects.Item.Import.ImportRequestBuilder.ImportRequestBuilderPostQueryParameters>> requestConfiguration = default)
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
        /// <returns>A <see cref="global::Localization.Sdk.Api.Projects.Item.Import.ImportRequestBuilder"/></returns>
        /// <param name="rawUrl">The raw URL to use for the request builder.</param>
        public global::Localization.Sdk.Api.Projects.Item.Import.ImportRequestBuilder WithUrl(string rawUrl)
        {
            return new global::Localization.Sdk.Api.Projects.Item.Import.ImportRequestBuilder(rawUrl, RequestAdapter);
        }
        /// <summary>
        /// Import configuration options
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
        public class ImportRequestBuilderPostQueryParameters 
        {
            /// <summary>
            /// Target group ID for imported entries (optional, uses default group if not specified)
            /// </summary>
            [global::Microsoft.Kiota.Abstractions.QueryParameterAttribute("groupId")]
            public Guid? GroupId { get; set; }
        }
        /// <summary>
        /// Configuration for the request such as headers, query parameters, and middleware options.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
        [Obsolete("This class is deprecated. Please use the generic RequestConfiguration class generated by the generator.")]
        public class ImportRequestBuilderPostRequestConfiguration : global::Microsoft.Kiota.Abstractions.RequestConfiguration<global::Localization.Sdk.Api.Projects.Item.Import.ImportRequestBuilder.ImportRequestBuilderPostQueryParameters>
        {
        }
    }
}
