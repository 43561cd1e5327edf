using Microsoft.Kiota.Abstractions;
using Microsoft.Kiota.Abstractions.Serialization;
using Rethink.Sdk.Models;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
namespace Rethink.Sdk.User.State
{
    /// <summary>
    /// Builds and executes requests for operations under \user\state
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Kiota", "1.0.0")]
    public partial class StateRequestBuilder : BaseRequestBuilder
    {
        /// <summary>
        /// Instantiates a new <see cref="global::Rethink.Sdk.User.State.StateRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="pathParameters">The raw url or the url-template parameters for the request.</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public StateRequestBuilder(Dictionary<string, object> pathParameters, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/user/state", pathParameters)
        {
        }
        /// <summary>
        /// Instantiates a new <see cref="global::Rethink.Sdk.User.State.StateRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="rawUrl">The raw URL to use for the request builder.</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public StateRequestBuilder(string rawUrl, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/user/state", rawUrl)
        {
        }
        /// <summary>
        /// Load the current user's state
        /// </summary>
        /// <param name="cancellationToken">Cancellation token to use when cancelling requests</param>
        /// <param name="requestConfiguration">Configuration for the request such as headers, query parameters, and middleware options.</param>
        /// <returns>A <see cref="global::Rethink.Sdk.Models.UserStateResponse"/></returns>
        public async Task<global::Rethink.Sdk.Models.UserStateResponse?> GetAsync(Action<RequestConfiguration<DefaultQueryParameters>>? requestConfiguration = default, CancellationToken cancellationToken = default)
        {
            // Sends GET /user/state and builds the result from the JSON body through
            // UserStateResponse.CreateFromDiscriminatorValue.
            var requestInfo = ToGetRequestInformation(requestConfiguration);
            // No error mapping is passed, so failure status codes get the adapter's default
            // handling.
            return await RequestAdapter.SendAsync<global::Rethink.Sdk.Models.UserStateResponse>(requestInfo, global::Rethink.Sdk.Models.UserStateResponse.CreateFromDiscriminatorValue, default, cancellationToken);
        }
        /// <summary>
        /// Persist the current user's state
        /// </summary>
        /// <param name="body">The request body</param>
        /// <param name="cancellationToken">Cancellation token to use when cancelling requests</param>
        /// <param name="requestConfiguration">Configuration for the request such as headers, query parameters, and middleware options.</param>
        /// <returns>A <see cref="global::Rethink.Sdk.Models.UserStateResponse"/></returns>
        public async Task<global::Rethink.Sdk.Models.UserStateResponse?> PostAsync(global::Rethink.Sdk.Models.UpdateUserStateRequest body, Action<RequestConfiguration<DefaultQueryParameters>>? requestConfiguration = default, CancellationToken cancellationToken = default)
        {
            // The body is checked here before any request is built, so a null body throws before
            // anything is sent.
            _ = body ?? throw new ArgumentNullException(nameof(body));
            var requestInfo = ToPostRequestInformation(body, requestConfiguration);
            // The response is read as a UserStateResponse, the same type that GET returns.
            return await RequestAdapter.SendAsync<global::Rethink.Sdk.Models.UserStateResponse>(requestInfo, global::Rethink.Sdk.Models.UserStateResponse.CreateFromDiscriminatorValue, default, cancellationToken);
        }
        /// <summary>
        /// Load the current user's state
        /// </summary>
        /// <param name="requestConfiguration">Configuration for the request such as headers, query parameters, and middleware options.</param>
        /// <returns>A <see cref="RequestInformation"/></returns>
        public RequestInformation ToGetRequestInformation(Action<RequestConfiguration<DefaultQueryParameters>>? requestConfiguration = default)
        {
            var requestInfo = new RequestInformation(Method.GET, UrlTemplate, PathParameters);
            // The caller's configuration runs first, so its headers take precedence over the
            // Accept value added next.
            requestInfo.Configure(requestConfiguration);
            // TryAdd does not replace an Accept header the caller already set.
            requestInfo.Headers.TryAdd("Accept", "application/json, text/plain;q=0.9");
            return requestInfo;
        }
        /// <summary>
        /// Persist the current user's state
        /// </summary>
        /// <param name="body">The request body</param>
        /// <param name="requestConfiguration">Configuration for the request such as headers, query parameters, and middleware options.</param>
        /// <returns>A <see cref="RequestInformation"/></returns>
        public RequestInformation ToPostRequestInformation(global::Rethink.Sdk.Models.UpdateUserStateRequest body, Action<RequestConfiguration<DefaultQueryParameters>>? requestConfiguration = default)
        {
            _ = body ?? throw new ArgumentNullException(nameof(body));
            // POST goes to the same /user/state template as GET.
            var requestInfo = new RequestInformation(Method.POST, UrlTemplate, PathParameters);
            requestInfo.Configure(requestConfiguration);
            requestInfo.Headers.TryAdd("Accept", "application/json, text/plain;q=0.9");
            // The body is serialized as JSON using the writer registered for "application/json".
            requestInfo.SetContentFromParsable(RequestAdapter, "application/json", body);
            return requestInfo;
        }
        /// <summary>
        /// Returns a request builder with the provided arbitrary URL. Using this method means any other path or query parameters are ignored.
        /// </summary>
        /// <param name="rawUrl">The raw URL to use for the request builder.</param>
        /// <returns>A <see cref="global::Rethink.Sdk.User.State.StateRequestBuilder"/></returns>
        public StateRequestBuilder WithUrl(string rawUrl)
        {
            // The new builder uses the raw URL, so this builder's path parameters are dropped.
            return new StateRequestBuilder(rawUrl, RequestAdapter);
        }
        /// <summary>
        /// Load the current user's state
        /// </summary>
        [Obsolete("This class is deprecated. Please use the generic RequestConfiguration class generated by the generator.")]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Kiota", "1.0.0")]
        #pragma warning disable CS1591
        public partial class StateRequestBuilderGetRequestConfiguration : RequestConfiguration<DefaultQueryParameters>
        #pragma warning restore CS1591
        {
        }
        /// <summary>
        /// Persist the current user's state
        /// </summary>
        [Obsolete("This class is deprecated. Please use the generic RequestConfiguration class generated by the generator.")]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Kiota", "1.0.0")]
        #pragma warning disable CS1591
        public partial class StateRequestBuilderPostRequestConfiguration : RequestConfiguration<DefaultQueryParameters>
        #pragma warning restore CS1591
        {
        }
    }
}
