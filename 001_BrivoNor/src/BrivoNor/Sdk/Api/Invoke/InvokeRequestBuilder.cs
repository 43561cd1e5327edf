using Microsoft.Kiota.Abstractions;
using Microsoft.Kiota.Abstractions.Serialization;
using BrivoNor.Sdk.Api.Invoke.StreamNamespace;
using BrivoNor.Sdk.Models;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
namespace BrivoNor.Sdk.Api.Invoke
{
    /// <summary>
    /// Provides operations to manage the invoke collection of the BrivoNor.Sdk service.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Kiota", "1.0.0")]
    #pragma warning disable CS1591
    public partial class InvokeRequestBuilder : BaseRequestBuilder
    #pragma warning restore CS1591
    {
        /// <summary>
        /// The stream property
        /// </summary>
        public global::BrivoNor.Sdk.Api.Invoke.StreamNamespace.StreamRequestBuilder Stream
        {
            // A new stream builder on every access, sharing this builder's path parameters
            // dictionary rather than a copy.
            get => new global::BrivoNor.Sdk.Api.Invoke.StreamNamespace.StreamRequestBuilder(PathParameters, RequestAdapter);
        }
        /// <summary>
        /// Instantiates a new <see cref="global::BrivoNor.Sdk.Api.Invoke.InvokeRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="pathParameters">Path parameters for the request</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public InvokeRequestBuilder(Dictionary<string, object> pathParameters, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/invoke", pathParameters)
        {
        }
        /// <summary>
        /// Instantiates a new <see cref="global::BrivoNor.Sdk.Api.Invoke.InvokeRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="rawUrl">The raw URL to use for the request builder.</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public InvokeRequestBuilder(string rawUrl, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/invoke", rawUrl)
        {
        }
        /// <summary>
        /// Invoke the agent with the provided request body.
        /// </summary>
        /// <returns>A <see cref="global::BrivoNor.Sdk.Models.AgentOutput"/></returns>
        /// <param name="body">The request body</param>
        /// <param name="requestConfiguration">Configuration for the request such as headers, query parameters, and middleware options.</param>
        /// <param name="cancellationToken">Cancellation token to use when cancelling requests</param>
        /// <exception cref="global::BrivoNor.Sdk.Models.HTTPValidationError">When receiving a 422 status code</exception>
        /// <exception cref="global::System.ArgumentNullException">When <paramref name="body"/> is <see langword="null"/></exception>
        public async Task<global::BrivoNor.Sdk.Models.AgentOutput?> PostAsync(global::BrivoNor.Sdk.Models.InvokeRequest body, Action<RequestConfiguration<DefaultQueryParameters>>? requestConfiguration = default, CancellationToken cancellationToken = default)
        {
            // A null body throws before the request object is built.
            _ = body ?? throw new ArgumentNullException(nameof(body));
            #pragma warning disable CS0618
            // Builds the POST with the JSON body attached.
            var requestInfo = ToPostRequestInformation(body, requestConfiguration);
            #pragma warning restore CS0618
            // Only 422 maps to HTTPValidationError; other failures follow the adapter's defaults.
            var errorMapping = new Dictionary<string, ParsableFactory<IParsable>>
            {
                { "422", global::BrivoNor.Sdk.Models.HTTPValidationError.CreateFromDiscriminatorValue },
            };
            #pragma warning disable CS0618
            // Waits for the whole response and parses it as one AgentOutput.
            return await RequestAdapter.SendAsync<global::BrivoNor.Sdk.Models.AgentOutput>(requestInfo, global::BrivoNor.Sdk.Models.AgentOutput.CreateFromDiscriminatorValue, errorMapping, cancellationToken);
            #pragma warning restore CS0618
        }
        /// <summary>
        /// Invoke the agent with the provided request body.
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
            // POST to the invoke URL; the agent input travels only in the body.
            var requestInfo = new RequestInformation(Method.POST, UrlTemplate, PathParameters);
            // Caller configuration first, so the Accept header below does not replace a caller's
            // value.
            requestInfo.Configure(requestConfiguration);
            // Adds the JSON Accept header when none is set.
            requestInfo.Headers.TryAdd("Accept", "application/json");
            // Serializes the request body as JSON through the adapter.
            requestInfo.SetContentFromParsable(RequestAdapter, "application/json", body);
            // Returned unsent, with the body attached.
            return requestInfo;
            #pragma warning restore CS0618
        }
        /// <summary>
        /// Returns a request builder with the provided arbitrary URL. Using this method means any other path or query parameters are ignored.
        /// </summary>
        /// <param name="rawUrl">The raw URL to use for the request builder.</param>
        /// <returns>A <see cref="global::BrivoNor.Sdk.Api.Invoke.InvokeRequestBuilder"/></returns>
        public global::BrivoNor.Sdk.Api.Invoke.InvokeRequestBuilder WithUrl(string rawUrl)
        {
            // Keeps the adapter but uses only the raw URL, ignoring path parameters.
            return new global::BrivoNor.Sdk.Api.Invoke.InvokeRequestBuilder(rawUrl, RequestAdapter);
        }
        /// <summary>
        /// Invoke the agent with the provided request body.
        /// </summary>
        [Obsolete("This class is deprecated. Please use the generic RequestConfiguration class generated by the generator.")]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Kiota", "1.0.0")]
        public partial class InvokeRequestBuilderPostRequestConfiguration : RequestConfiguration<DefaultQueryParameters>
        {
        }
    }
}
