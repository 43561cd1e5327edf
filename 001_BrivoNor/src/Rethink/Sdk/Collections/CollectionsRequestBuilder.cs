using Microsoft.Kiota.Abstractions;
using Rethink.Sdk.Collections.Item;
using System.Collections.Generic;
namespace Rethink.Sdk.Collections
{
    /// <summary>
    /// Builds and executes requests for operations under \collections
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Kiota", "1.0.0")]
    public partial class CollectionsRequestBuilder : BaseRequestBuilder
    {
        /// <summary>Gets an item from the Rethink.Sdk.collections.item collection</summary>
        /// <param name="position">The name of the collection.</param>
        /// <returns>A <see cref="global::Rethink.Sdk.Collections.Item.WithNameItemRequestBuilder"/></returns>
        public global::Rethink.Sdk.Collections.Item.WithNameItemRequestBuilder this[string position]
        {
            get
            {
                var urlTplParams = new Dictionary<string, object>(PathParameters);
                urlTplParams.Add("name", position);
                return new global::Rethink.Sdk.Collections.Item.WithNameItemRequestBuilder(urlTplParams, RequestAdapter);
            }
        }
        /// <summary>
        /// Instantiates a new <see cref="global::Rethink.Sdk.Collections.CollectionsRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="pathParameters">The raw url or the url-template parameters for the request.</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public CollectionsRequestBuilder(Dictionary<string, object> pathParameters, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/collections", pathParameters)
        {
        }
    }
}
