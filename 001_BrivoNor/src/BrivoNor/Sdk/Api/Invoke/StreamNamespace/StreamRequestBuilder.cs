using Microsoft.Kiota.Abstractions;
using Microsoft.Kiota.Abstractions.Serialization;
using BrivoNor.Sdk.Models;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
namespace BrivoNor.Sdk.Api.Invoke.StreamNamespace
{
    /// <summary>
    /// Provides operations to manage the stream property of the BrivoNor.Sdk.api.invoke collection.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Kiota", "1.0.0")]
    #pragma warning disable CS1591
    public partial class StreamRequestBuilder : BaseRequestBuilder
    #pragma warning restore CS1591
    {
        /// <summary>
        /// Instantiates a new <see cref="global::BrivoNor.Sdk.Api.Invoke.StreamNamespace.StreamRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="pathParameters">Path parameters for the request</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public StreamRequestBuilder(Dictionary<string, object> pathParameters, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/invoke/stream", pathParameters)
        {
        }
        /// <summary>
        /// Instantiates a new <see cref="global::BrivoNor.Sdk.Api.Invoke.StreamNamespace.StreamRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="rawUrl">The raw URL to use for the request builder.</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public StreamRequestBuilder(string rawUrl, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/invoke/stream", rawUrl)
        {
        }
        /// <summary>
        /// Invoke the agent runtime with streaming output.
        /// </summary>
        /// <returns>A <see cref="UntypedNode"/></returns>
        /// <param name="body">The request body</param>
        /// <param name="requestConfiguration">Configuration for the request such as headers, query parameters, and middleware options.</param>
        /// <param name="cancellationToken">Cancellation token to use when cancelling requests</param>
        /// <exception cref="global::BrivoNor.Sdk.Models.HTTPValidationError">When receiving a 422 status code</exception>
        /// <exception cref="global::System.ArgumentNullException">When <paramref name="body"/> is <see langword="null"/></exception>
        public async Task<global::Microsoft.Kiota.Abstractions.Serialization.UntypedNode?> PostAsync(global::BrivoNor.Sdk.Models.InvokeRequest body, Action<RequestConfiguration<DefaultQueryParameters>>? requestConfiguration = default, CancellationToken cancellationToken = default)
        {
            // A null body throws before anything is built.
            _ = body ?? throw new ArgumentNullException(nameof(body));
            #pragma warning disable CS0618
            // Uses the same request shape as the non-stream invoke, only the URL differs.
            var requestInfo = ToPostRequestInformation(body, requestConfiguration);
            #pragma warning restore CS0618
            // Only 422 maps to HTTPValidationError; other errors use the adapter's defaults.
            var errorMapping = new Dictionary<string, ParsableFactory<IParsable>>
            {
                { "422", global::BrivoNor.Sdk.Models.HTTPValidationError.CreateFromDiscriminatorValue },
            };
            #pragma warning disable CS0618
            // The result is read as an untyped JSON node once the whole response has arrived, not
            // handed out chunk by chunk.
            return await RequestAdapter.SendAsync<global::Microsoft.Kiota.Abstractions.Serialization.UntypedNode>(requestInfo, global::Microsoft.Kiota.Abstractions.Serialization.UntypedNode.CreateFromDiscriminatorValue, errorMapping, cancellationToken);
            #pragma warning restore CS0618
        }
        /// <summary>
        /// Invoke the agent runtime with streaming output.
        /// </summary>
        /// <returns>A <see cref="RequestInformation"/></returns>
        /// <param name="body">The request body</param>
        /// <param name="requestConfiguration">Configuration for the request such as headers, query parameters, and middleware options.</param>
        /// <exception cref="global::System.ArgumentNullException">When <paramref name="body"/> is <see langword="null"/></exception>
        public RequestInformation ToPostRequestInformation(global::BrivoNor.Sdk.Models.InvokeRequest body, Action<RequestConfiguration<DefaultQueryParameters>>? requestConfiguration = default)
        {
            // A null body throws even when this method is called directly.
            _ = body ?? throw new ArgumentNullException(nameof(body));
            #pragma warning disable CS0618
            // POST to the stream URL with the same InvokeRequest body as the plain invoke.
            var requestInfo = new RequestInformation(Method.POST, UrlTemplate, PathParameters);
            // Caller configuration first, so caller headers are kept.
            requestInfo.Configure(requestConfiguration);
            // The Accept header asks for JSON, which matches parsing the reply as an untyped node.
            requestInfo.Headers.TryAdd("Accept", "application/json");
            // Serializes the InvokeRequest as JSON through the adapter.
            requestInfo.SetContentFromParsable(RequestAdapter, "application/json", body);
            // Returned unsent for the caller or PostAsync to send.
            return requestInfo;
            #pragma warning restore CS0618
        }
        /// <summary>
        /// Returns a request builder with the provided arbitrary URL. Using this method means any other path or query parameters are ignored.
        /// </summary>
        /// <param name="rawUrl">The raw URL to use for the request builder.</param>
        /// <returns>A <see cref="global::BrivoNor.Sdk.Api.Invoke.StreamNamespace.StreamRequestBuilder"/></returns>
        public global::BrivoNor.Sdk.Api.Invoke.StreamNamespace.StreamRequestBuilder WithUrl(string rawUrl)
        {
            // Only the raw URL and the adapter carry over.
            return new global::BrivoNor.Sdk.Api.Invoke.StreamNamespace.StreamRequestBuilder(rawUrl, RequestAdapter);
        }
        /// <summary>
        /// Invoke the agent runtime with streaming output.
        /// </summary>
        [Obsolete("This class is deprecated. Please use the generic RequestConfiguration class generated by the generator.")]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Kiota", "1.0.0")]
        public partial class StreamRequestBuilderPostRequestConfiguration : RequestConfiguration<DefaultQueryParameters>
        {
        }
    }
}
