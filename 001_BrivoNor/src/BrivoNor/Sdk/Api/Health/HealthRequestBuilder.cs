using Microsoft.Kiota.Abstractions;
using Microsoft.Kiota.Abstractions.Serialization;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
namespace BrivoNor.Sdk.Api.Health
{
    /// <summary>
    /// Provides operations to manage the health collection of the BrivoNor.Sdk service.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Kiota", "1.0.0")]
    #pragma warning disable CS1591
    public partial class HealthRequestBuilder : BaseRequestBuilder
    #pragma warning restore CS1591
    {
        /// <summary>
        /// Instantiates a new <see cref="global::BrivoNor.Sdk.Api.Health.HealthRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="pathParameters">Path parameters for the request</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public HealthRequestBuilder(Dictionary<string, object> pathParameters, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/health", pathParameters)
        {
        }
        /// <summary>
        /// Instantiates a new <see cref="global::BrivoNor.Sdk.Api.Health.HealthRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="rawUrl">The raw URL to use for the request builder.</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public HealthRequestBuilder(string rawUrl, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/health", rawUrl)
        {
        }
        /// <summary>
        /// Get information about this service's availability.
        /// </summary>
        /// <param name="requestConfiguration">Configuration for the request such as headers, query parameters, and middleware options.</param>
        /// <param name="cancellationToken">Cancellation token to use when cancelling requests</param>
        /// <returns>A <see cref="HealthGetResponse"/></returns>
        public async Task<global::BrivoNor.Sdk.Api.Health.HealthGetResponse?> GetAsHealthGetResponseAsync(Action<RequestConfiguration<DefaultQueryParameters>>? requestConfiguration = default, CancellationToken cancellationToken = default)
        {
            #pragma warning disable CS0618
            // Builds the GET with caller configuration and the JSON Accept header.
            var requestInfo = ToGetRequestInformation(requestConfiguration);
            // No error mapping is given, so no status code maps to a typed model here.
            return await RequestAdapter.SendAsync<global::BrivoNor.Sdk.Api.Health.HealthGetResponse>(requestInfo, global::BrivoNor.Sdk.Api.Health.HealthGetResponse.CreateFromDiscriminatorValue, default, cancellationToken);
            #pragma warning restore CS0618
        }
        /// <summary>
        /// Get information about this service's availability.
        /// </summary>
        /// <param name="requestConfiguration">Configuration for the request such as headers, query parameters, and middleware options.</param>
        /// <param name="cancellationToken">Cancellation token to use when cancelling requests</param>
        /// <returns>A <see cref="HealthResponse"/></returns>
        [Obsolete("This method is obsolete. Use GetAsHealthGetResponseAsync instead.")]
        public async Task<global::BrivoNor.Sdk.Api.Health.HealthResponse?> GetAsync(Action<RequestConfiguration<DefaultQueryParameters>>? requestConfiguration = default, CancellationToken cancellationToken = default)
        {
            #pragma warning disable CS0618
            // Same request as the non-obsolete method.
            var requestInfo = ToGetRequestInformation(requestConfiguration);
            // Parses into the obsolete HealthResponse type through its own factory, so older
            // callers get that type.
            return await RequestAdapter.SendAsync<global::BrivoNor.Sdk.Api.Health.HealthResponse>(requestInfo, global::BrivoNor.Sdk.Api.Health.HealthResponse.CreateFromDiscriminatorValue, default, cancellationToken);
            #pragma warning restore CS0618
        }
        /// <summary>
        /// Get information about this service's availability.
        /// </summary>
        /// <param name="requestConfiguration">Configuration for the request such as headers, query parameters, and middleware options.</param>
        /// <returns>A <see cref="RequestInformation"/></returns>
        public RequestInformation ToGetRequestInformation(Action<RequestConfiguration<DefaultQueryParameters>>? requestConfiguration = default)
        {
            #pragma warning disable CS0618
            // Uses the builder's path parameters to expand the base URL placeholder.
            var requestInfo = new RequestInformation(Method.GET, UrlTemplate, PathParameters);
            // Caller configuration is applied before the default header.
            requestInfo.Configure(requestConfiguration);
            // TryAdd keeps an Accept header the caller already set.
            requestInfo.Headers.TryAdd("Accept", "application/json");
            // Returned unsent.
            return requestInfo;
            #pragma warning restore CS0618
        }
        /// <summary>
        /// Returns a request builder with the provided arbitrary URL. Using this method means any other path or query parameters are ignored.
        /// </summary>
        /// <param name="rawUrl">The raw URL to use for the request builder.</param>
        /// <returns>A <see cref="global::BrivoNor.Sdk.Api.Health.HealthRequestBuilder"/></returns>
        public global::BrivoNor.Sdk.Api.Health.HealthRequestBuilder WithUrl(string rawUrl)
        {
            // Keeps the adapter but ignores the path parameters; the raw URL decides the target.
            return new global::BrivoNor.Sdk.Api.Health.HealthRequestBuilder(rawUrl, RequestAdapter);
        }
        /// <summary>
        /// Get information about this service's availability.
        /// </summary>
        [Obsolete("This class is deprecated. Please use the generic RequestConfiguration class generated by the generator.")]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Kiota", "1.0.0")]
        public partial class HealthRequestBuilderGetRequestConfiguration : RequestConfiguration<DefaultQueryParameters>
        {
        }
    }
}
