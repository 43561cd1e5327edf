using Microsoft.Kiota.Abstractions;
using Rethink.Sdk.Collections.Item.ListNamespace;
using Rethink.Sdk.Collections.Item.Push;
using System.Collections.Generic;
namespace Rethink.Sdk.Collections.Item
{
    /// <summary>
    /// Builds and executes requests for operations under \collections\{name}
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Kiota", "1.0.0")]
    public partial class WithNameItemRequestBuilder : BaseRequestBuilder
    {
        /// <summary>The list property</summary>
        public global::Rethink.Sdk.Collections.Item.ListNamespace.ListRequestBuilder List
        {
            get => new global::Rethink.Sdk.Collections.Item.ListNamespace.ListRequestBuilder(PathParameters, RequestAdapter);
        }
        /// <summary>The push property</summary>
        public global::Rethink.Sdk.Collections.Item.Push.PushRequestBuilder Push
        {
            get => new global::Rethink.Sdk.Collections.Item.Push.PushRequestBuilder(PathParameters, RequestAdapter);
        }
        /// <summary>
        /// Instantiates a new <see cref="global::Rethink.Sdk.Collections.Item.WithNameItemRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="pathParameters">The raw url or the url-template parameters for the request.</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public WithNameItemRequestBuilder(Dictionary<string, object> pathParameters, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/collections/{name}", pathParameters)
        {
        }
    }
}
