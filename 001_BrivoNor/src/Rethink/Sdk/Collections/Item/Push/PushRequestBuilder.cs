using Microsoft.Kiota.Abstractions;
using Rethink.Sdk.Models;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
namespace Rethink.Sdk.Collections.Item.Push
{
    /// <summary>
    /// Builds and executes requests for operations under \collections\{name}\push
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Kiota", "1.0.0")]
    public partial class PushRequestBuilder : BaseRequestBuilder
    {
        /// <summary>
        /// Instantiates a new <see cref="global::Rethink.Sdk.Collections.Item.Push.PushRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="pathParameters">The raw url or the url-template parameters for the request.</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public PushRequestBuilder(Dictionary<string, object> pathParameters, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/collections/{name}/push{?SessionId,SubSessionId}", pathParameters)
        {
        }
        /// <summary>
        /// Store a JSON document in the collection for the current user
        /// </summary>
        /// <param name="body">The request body</param>
        /// <param name="cancellationToken">Cancellation token to use when cancelling requests</param>
        /// <param name="requestConfiguration">Configuration for the request such as headers, query parameters, and middleware options.</param>
        /// <returns>A <see cref="global::Rethink.Sdk.Models.LifeCollectionEntry"/></returns>
        public async Task<global::Rethink.Sdk.Models.LifeCollectionEntry?> PostAsync(string body, Action<RequestConfiguration<global::Rethink.Sdk.Collections.Item.Push.PushRequestBuilder.PushRequestBuilderPostQueryParameters>>? requestConfiguration = default, CancellationToken cancellationToken = default)
        {
            _ = body ?? throw new ArgumentNullException(nameof(body));
            var requestInfo = ToPostRequestInformation(body, requestConfiguration);
            return await RequestAdapter.SendAsync<global::Rethink.Sdk.Models.LifeCollectionEntry>(requestInfo, global::Rethink.Sdk.Models.LifeCollectionEntry.CreateFromDiscriminatorValue, default, cancellationToken);
        }
        /// <summary>
        /// Store a JSON document in the collection for the current user
        /// </summary>
        /// <param name="body">The request body</param>
        /// <param name="requestConfiguration">Configuration for the request such as headers, query parameters, and middleware options.</param>
        /// <returns>A <see cref="RequestInformation"/></returns>
        public RequestInformation ToPostRequestInformation(string body, Action<RequestConfiguration<global::Rethink.Sdk.Collections.Item.Push.PushRequestBuilder.PushRequestBuilderPostQueryParameters>>? requestConfiguration = default)
        {
            _ = body ?? throw new ArgumentNullException(nameof(body));
            var requestInfo = new RequestInformation(Method.POST, UrlTemplate, PathParameters);
            requestInfo.Configure(requestConfiguration);
            requestInfo.Headers.TryAdd("Accept", "application/json, text/plain;q=0.9");
            requestInfo.SetContentFromScalar(RequestAdapter, "application/json", body);
            return requestInfo;
        }
        /// <summary>
        /// Store a JSON document in the collection for the current user
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Kiota", "1.0.0")]
        #pragma warning disable CS1591
        public partial class PushRequestBuilderPostQueryParameters
        #pragma warning restore CS1591
        {
            /// <summary>The app run the entry was recorded in</summary>
            [QueryParameter("SessionId")]
            public Guid? SessionId { get; set; }
            /// <summary>The part of the run the entry was recorded in</summary>
            [QueryParameter("SubSessionId")]
            public Guid? SubSessionId { get; set; }
        }
    }
}
