using Microsoft.Kiota.Abstractions;
using Microsoft.Kiota.Abstractions.Serialization;
using BrivoNor.Sdk.Models;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
namespace BrivoNor.Sdk.Api.Levels.Item
{
    /// <summary>
    /// Provides operations to manage the levels collection of the BrivoNor.Sdk service.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Kiota", "1.0.0")]
    #pragma warning disable CS1591
    public partial class WithLevelItemRequestBuilder : BaseRequestBuilder
    #pragma warning restore CS1591
    {
        /// <summary>
        /// Instantiates a new <see cref="global::BrivoNor.Sdk.Api.Levels.Item.WithLevelItemRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="pathParameters">Path parameters for the request</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public WithLevelItemRequestBuilder(Dictionary<string, object> pathParameters, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/levels/{level}", pathParameters)
        {
        }
        /// <summary>
        /// Instantiates a new <see cref="global::BrivoNor.Sdk.Api.Levels.Item.WithLevelItemRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="rawUrl">The raw URL to use for the request builder.</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public WithLevelItemRequestBuilder(string rawUrl, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/levels/{level}", rawUrl)
        {
        }
        /// <summary>
        /// Full level configuration and metadata
        /// </summary>
        /// <param name="requestConfiguration">Configuration for the request such as headers, query parameters, and middleware options.</param>
        /// <param name="cancellationToken">Cancellation token to use when cancelling requests</param>
        /// <returns>A <see cref="global::BrivoNor.Sdk.Models.LevelDetail"/></returns>
        /// <exception cref="global::BrivoNor.Sdk.Models.HTTPValidationError">When receiving a 422 status code</exception>
        public async Task<global::BrivoNor.Sdk.Models.LevelDetail?> GetAsync(Action<RequestConfiguration<DefaultQueryParameters>>? requestConfiguration = default, CancellationToken cancellationToken = default)
        {
            #pragma warning disable CS0618
            // Builds the GET for the single level whose number sits in the path parameters.
            var requestInfo = ToGetRequestInformation(requestConfiguration);
            #pragma warning restore CS0618
            // Only 422 maps to HTTPValidationError, for instance when the level path value fails
            // the service's checks.
            var errorMapping = new Dictionary<string, ParsableFactory<IParsable>>
            {
                { "422", global::BrivoNor.Sdk.Models.HTTPValidationError.CreateFromDiscriminatorValue },
            };
            #pragma warning disable CS0618
            // Deserializes the full level detail; other error codes are left to the adapter's
            // default handling.
            return await RequestAdapter.SendAsync<global::BrivoNor.Sdk.Models.LevelDetail>(requestInfo, global::BrivoNor.Sdk.Models.LevelDetail.CreateFromDiscriminatorValue, errorMapping, cancellationToken);
            #pragma warning restore CS0618
        }
        /// <summary>
        /// Full level configuration and metadata
        /// </summary>
        /// <param name="requestConfiguration">Configuration for the request such as headers, query parameters, and middleware options.</param>
        /// <returns>A <see cref="RequestInformation"/></returns>
        public RequestInformation ToGetRequestInformation(Action<RequestConfiguration<DefaultQueryParameters>>? requestConfiguration = default)
        {
            #pragma warning disable CS0618
            // Expands {level} from PathParameters; a builder made through the string indexer with
            // a blank value has no level entry.
            var requestInfo = new RequestInformation(Method.GET, UrlTemplate, PathParameters);
            // Caller configuration runs before the default Accept header is added.
            requestInfo.Configure(requestConfiguration);
            // Only adds the JSON Accept value when the caller has not set one.
            requestInfo.Headers.TryAdd("Accept", "application/json");
            // Returned unsent for the caller or GetAsync to send.
            return requestInfo;
            #pragma warning restore CS0618
        }
        /// <summary>
        /// Returns a request builder with the provided arbitrary URL. Using this method means any other path or query parameters are ignored.
        /// </summary>
        /// <param name="rawUrl">The raw URL to use for the request builder.</param>
        /// <returns>A <see cref="global::BrivoNor.Sdk.Api.Levels.Item.WithLevelItemRequestBuilder"/></returns>
        public global::BrivoNor.Sdk.Api.Levels.Item.WithLevelItemRequestBuilder WithUrl(string rawUrl)
        {
            // Keeps the adapter but discards the level path parameter; the raw URL must already
            // name the level.
            return new global::BrivoNor.Sdk.Api.Levels.Item.WithLevelItemRequestBuilder(rawUrl, RequestAdapter);
        }
        /// <summary>
        /// Full level configuration and metadata
        /// </summary>
        [Obsolete("This class is deprecated. Please use the generic RequestConfiguration class generated by the generator.")]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Kiota", "1.0.0")]
        public partial class WithLevelItemRequestBuilderGetRequestConfiguration : RequestConfiguration<DefaultQueryParameters>
        {
        }
    }
}
