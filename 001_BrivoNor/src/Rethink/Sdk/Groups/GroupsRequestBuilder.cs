using Microsoft.Kiota.Abstractions;
using Rethink.Sdk.Groups.ActiveUserGroup;
using System.Collections.Generic;
namespace Rethink.Sdk.Groups
{
    /// <summary>
    /// Builds and executes requests for operations under \groups
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Kiota", "1.0.0")]
    public partial class GroupsRequestBuilder : BaseRequestBuilder
    {
        /// <summary>The activeUserGroup property</summary>
        public global::Rethink.Sdk.Groups.ActiveUserGroup.ActiveUserGroupRequestBuilder ActiveUserGroup
        {
            get => new global::Rethink.Sdk.Groups.ActiveUserGroup.ActiveUserGroupRequestBuilder(PathParameters, RequestAdapter);
        }
        /// <summary>
        /// Instantiates a new <see cref="global::Rethink.Sdk.Groups.GroupsRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="pathParameters">The raw url or the url-template parameters for the request.</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public GroupsRequestBuilder(Dictionary<string, object> pathParameters, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/groups", pathParameters)
        {
        }
    }
}
