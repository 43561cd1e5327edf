using Localization.Sdk.Api.Projects.Item.Ensure;
using Localization.Sdk.Api.Projects.Item.Entries;
using Localization.Sdk.Api.Projects.Item.Export;
using Localization.Sdk.Api.Projects.Item.Groups;
using Localization.Sdk.Api.Projects.Item.Import;
using System.Collections.Generic;

namespace Localization.Sdk.Api.Projects.Item {
    /// <summary>
    /// Builds and executes requests for operations under \api\projects\{projectId}
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
    public partial class WithProjectItemRequestBuilder : global::Microsoft.Kiota.Abstractions.BaseRequestBuilder
    {
        /// <summary>The ensure property</summary>
        public global::Localization.Sdk.Api.Projects.Item.Ensure.EnsureRequestBuilder Ensure
        {
            get => new global::Localization.Sdk.Api.Projects.Item.Ensure.EnsureRequestBuilder(PathParameters, RequestAdapter);
        }
        /// <summary>The entries property</summary>
        public global::Localization.Sdk.Api.Projects.Item.Entries.EntriesRequestBuilder Entries
        {
            get => new global::Localization.Sdk.Api.Projects.Item.Entries.EntriesRequestBuilder(PathParameters, RequestAdapter);
        }
        /// <summary>The export property</summary>
        public global::Localization.Sdk.Api.Projects.Item.Export.ExportRequestBuilder Export
        {
            get => new global::Localization.Sdk.Api.Projects.Item.Export.ExportRequestBuilder(PathParameters, RequestAdapter);
        }
        /// <summary>The groups property</summary>
        public global::Localization.Sdk.Api.Projects.Item.Groups.GroupsRequestBuilder Groups
        {
            get => new global::Localization.Sdk.Api.Projects.Item.Groups.GroupsRequestBuilder(PathParameters, RequestAdapter);
        }
        /// <summary>The import property</summary>
        public global::Localization.Sdk.Api.Projects.Item.Import.ImportRequestBuilder Import
        {
            get => new global::Localization.Sdk.Api.Projects.Item.Import.ImportRequestBuilder(PathParameters, RequestAdapter);
        }
        /// <summary>
        /// Instantiates a new <see cref="global::Localization.Sdk.Api.Projects.Item.WithProjectItemRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="pathParameters">Path parameters for the request</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public WithProjectItemRequestBuilder(Dictionary<string, object> pathParameters, global::Microsoft.Kiota.Abstractions.IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/projects/{projectId}", pathParameters)
        {
        }
    }
}
