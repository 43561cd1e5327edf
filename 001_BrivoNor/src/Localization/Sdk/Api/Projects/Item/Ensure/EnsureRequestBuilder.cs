#pragma warning disable CS0618
using Localization.Sdk.Models;
using Microsoft.Kiota.Abstractions;
using Microsoft.Kiota.Abstractions.Serialization;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
namespace Localization.Sdk.Api.Projects.Item.Ensure
{
#pragma warning disable CS0618
    /// <summary>
    /// Builds and executes requests for operations under \api\projects\{projectId}\ensure
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Kiota", "1.0.0")]
    public class EnsureRequestBuilder : BaseRequestBuilder
    {
        /// <summary>
        /// Instantiates a new <see cref="Localization.Sdk.Api.Projects.Item.Ensure.EnsureRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="pathParameters">Path parameters for the request</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public EnsureRequestBuilder(Dictionary<string, object> pathParameters, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/projects/{projectId}/ensure", pathParameters)
        {
        }
        /// <summary>
        /// Ensures that the project already exists and requires the project to be created if it does not.
        /// </summary>
        /// <returns>A <see cref="global::Localization.Sdk.Models.ProjectResponse"/></returns>
        /// <param name="cancellationToken">Cancellation token to use when cancelling requests</param>
        /// <param name="requestConfiguration">Configuration for the request such as headers, query parameters, and middleware options.</param>
        /// <exception cref="global::Localization.Sdk.Models.ProblemDetails">When receiving a 409 status code</exception>
        public async Task<global::Localization.Sdk.Models.ProjectResponse?> PostAsync(Action<RequestConfiguration<DefaultQueryParameters>>? requestConfiguration = default, CancellationToken cancellationToken = default)
        {
            #pragma warning disable CS0618
            // The POST has no body; the project is identified only by the projectId path segment.
            var requestInfo = ToPostRequestInformation(requestConfiguration);
            // A 409 is mapped to ProblemDetails and thrown to the caller.
            var errorMapping = new Dictionary<string, ParsableFactory<IParsable>>
            {
                { "409", global::Localization.Sdk.Models.ProblemDetails.CreateFromDiscriminatorValue },
            };
            // The returned project may be null if the service responds without content.
            return await RequestAdapter.SendAsync<global::Localization.Sdk.Models.ProjectResponse>(requestInfo, global::Localization.Sdk.Models.ProjectResponse.CreateFromDiscriminatorValue, errorMapping, cancellationToken).ConfigureAwait(false);
            #pragma warning restore CS0618
        }
        /// <summary>
        /// Ensures that the project already exists and requires the project to be created if it does not.
        /// </summary>
        /// <returns>A <see cref="RequestInformation"/></returns>
        /// <param name="requestConfiguration">Configuration for the request such as headers, query parameters, and middleware options.</param>
        public RequestInformation ToPostRequestInformation(Action<RequestConfiguration<DefaultQueryParameters>>? requestConfiguration = default)
        {
            #pragma warning disable CS0618
            // No content is set, so no content type header is added.
            var requestInfo = new RequestInformation(Method.POST, UrlTemplate, PathParameters);
            requestInfo.Configure(requestConfiguration);
            // TryAdd leaves an Accept header from the configuration callback in place.
            requestInfo.Headers.TryAdd("Accept", "application/json, text/plain;q=0.9");
            return requestInfo;
            #pragma warning restore CS0618
        }
        /// <summary>
        /// Returns a request builder with the provided arbitrary URL. Using this method means any other path or query parameters are ignored.
        /// </summary>
        /// <returns>A <see cref="global::Localization.Sdk.Api.Projects.Item.Ensure.EnsureRequestBuilder"/></returns>
        /// <param name="rawUrl">The raw URL to use for the request builder.</param>
        public global::Localization.Sdk.Api.Projects.Item.Ensure.EnsureRequestBuilder WithUrl(string rawUrl)
        {
            // The projectId held by this builder is not applied to the raw URL.
            return new global::Localization.Sdk.Api.Projects.Item.Ensure.EnsureRequestBuilder(rawUrl, RequestAdapter);
        }
        /// <summary>
        /// Instantiates a new <see cref="Localization.Sdk.Api.Projects.Item.Ensure.EnsureRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="rawUrl">The raw URL to use for the request builder.</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public EnsureRequestBuilder(string rawUrl, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/projects/{projectId}/ensure", rawUrl)
        {
        }
        /// <summary>
        /// Configuration for the request such as headers, query parameters, and middleware options.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Kiota", "1.0.0")]
    #pragma warning disable CS1591
        #pragma warning disable CS0618
        [Obsolete("This class is deprecated. Please use the generic RequestConfiguration class generated by the generator.")]
        public class EnsureRequestBuilderPostRequestConfiguration : RequestConfiguration<DefaultQueryParameters>
        {
            public EnsureRequestBuilderPostRequestConfiguration() : base()
            {
            }
        }
    #pragma warning restore CS1591
        #pragma warning restore CS0618
    }
}
#pragma warning restore CS0618
