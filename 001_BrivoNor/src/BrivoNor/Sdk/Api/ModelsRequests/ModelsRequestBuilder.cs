using Microsoft.Kiota.Abstractions;
using Microsoft.Kiota.Abstractions.Extensions;
using Microsoft.Kiota.Abstractions.Serialization;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
namespace BrivoNor.Sdk.Api.ModelsRequests
{
    /// <summary>
    /// Provides operations to manage the models collection of the BrivoNor.Sdk service.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Kiota", "1.0.0")]
    #pragma warning disable CS1591
    public partial class ModelsRequestBuilder : BaseRequestBuilder
    #pragma warning restore CS1591
    {
        /// <summary>
        /// Instantiates a new <see cref="global::BrivoNor.Sdk.Api.ModelsRequests.ModelsRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="pathParameters">Path parameters for the request</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public ModelsRequestBuilder(Dictionary<string, object> pathParameters, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/models", pathParameters)
        {
        }
        /// <summary>
        /// Instantiates a new <see cref="global::BrivoNor.Sdk.Api.ModelsRequests.ModelsRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="rawUrl">The raw URL to use for the request builder.</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public ModelsRequestBuilder(string rawUrl, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/models", rawUrl)
        {
        }
        /// <summary>
        /// Get messages about this service's available models.
        /// </summary>
        /// <param name="requestConfiguration">Configuration for the request such as headers, query parameters, and middleware options.</param>
        /// <param name="cancellationToken">Cancellation token to use when cancelling requests</param>
        /// <returns>A <see cref="ModelsGetResponse"/></returns>
        public async Task<global::BrivoNor.Sdk.Api.ModelsRequests.ModelsGetResponse?> GetAsModelsGetResponseAsync(Action<RequestConfiguration<DefaultQueryParameters>>? requestConfiguration = default, CancellationToken cancellationToken = default)
        {
            #pragma warning disable CS0618
            // The request is built first so that caller configuration and the JSON Accept header
            // are in place before the adapter sends it.
            var requestInfo = ToGetRequestInformation(requestConfiguration);
            // No error mapping is passed, so no status code is mapped to a typed model here; the
            // response body is read as a ModelsGetResponse.
            return await RequestAdapter.SendAsync<global::BrivoNor.Sdk.Api.ModelsRequests.ModelsGetResponse>(requestInfo, global::BrivoNor.Sdk.Api.ModelsRequests.ModelsGetResponse.CreateFromDiscriminatorValue, default, cancellationToken);
            #pragma warning restore CS0618
        }
        /// <summary>
        /// Get messages about this service's available models.
        /// </summary>
        /// <param name="requestConfiguration">Configuration for the request such as headers, query parameters, and middleware options.</param>
        /// <param name="cancellationToken">Cancellation token to use when cancelling requests</param>
        /// <returns>A <see cref="ModelsResponse"/></returns>
        [Obsolete("This method is obsolete. Use GetAsModelsGetResponseAsync instead.")]
        public async Task<global::BrivoNor.Sdk.Api.ModelsRequests.ModelsResponse?> GetAsync(Action<RequestConfiguration<DefaultQueryParameters>>? requestConfiguration = default, CancellationToken cancellationToken = default)
        {
            #pragma warning disable CS0618
            // Builds the same GET as the non-obsolete method, so both calls hit the same endpoint
            // with the same headers.
            var requestInfo = ToGetRequestInformation(requestConfiguration);
            // Deserializes into the obsolete ModelsResponse subclass; its factory returns that
            // subclass, so callers of this method get the older type.
            return await RequestAdapter.SendAsync<global::BrivoNor.Sdk.Api.ModelsRequests.ModelsResponse>(requestInfo, global::BrivoNor.Sdk.Api.ModelsRequests.ModelsResponse.CreateFromDiscriminatorValue, default, cancellationToken);
            #pragma warning restore CS0618
        }
        /// <summary>
        /// Get messages about this service's available models.
        /// </summary>
        /// <param name="requestConfiguration">Configuration for the request such as headers, query parameters, and middleware options.</param>
        /// <returns>A <see cref="RequestInformation"/></returns>
        public RequestInformation ToGetRequestInformation(Action<RequestConfiguration<DefaultQueryParameters>>? requestConfiguration = default)
        {
            #pragma warning disable CS0618
            // The request carries the builder's own path parameters and URL template, which
            // includes the base URL placeholder filled from those parameters.
            var requestInfo = new RequestInformation(Method.GET, UrlTemplate, PathParameters);
            // Caller configuration runs before the Accept header is added; TryAdd then leaves any
            // Accept value the caller already set.
            requestInfo.Configure(requestConfiguration);
            // TryAdd only adds when absent, so a caller-supplied Accept header wins over the JSON
            // default.
            requestInfo.Headers.TryAdd("Accept", "application/json");
            return requestInfo;
            #pragma warning restore CS0618
        }
        /// <summary>
        /// Returns a request builder with the provided arbitrary URL. Using this method means any other path or query parameters are ignored.
        /// </summary>
        /// <param name="rawUrl">The raw URL to use for the request builder.</param>
        /// <returns>A <see cref="global::BrivoNor.Sdk.Api.ModelsRequests.ModelsRequestBuilder"/></returns>
        public global::BrivoNor.Sdk.Api.ModelsRequests.ModelsRequestBuilder WithUrl(string rawUrl)
        {
            // The new builder shares this builder's request adapter but drops its path parameters,
            // so only the raw URL decides the target.
            return new global::BrivoNor.Sdk.Api.ModelsRequests.ModelsRequestBuilder(rawUrl, RequestAdapter);
        }
        /// <summary>
        /// Get messages about this service's available models.
        /// </summary>
        [Obsolete("This class is deprecated. Please use the generic RequestConfiguration class generated by the generator.")]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Kiota", "1.0.0")]
        public partial class ModelsRequestBuilderGetRequestConfiguration : RequestConfiguration<DefaultQueryParameters>
        {
        }
    }
}
