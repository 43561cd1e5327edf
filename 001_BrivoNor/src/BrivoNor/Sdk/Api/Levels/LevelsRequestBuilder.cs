using Microsoft.Kiota.Abstractions;
using Microsoft.Kiota.Abstractions.Extensions;
using Microsoft.Kiota.Abstractions.Serialization;
using BrivoNor.Sdk.Api.Levels.Item;
using BrivoNor.Sdk.Models;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
namespace BrivoNor.Sdk.Api.Levels
{
    /// <summary>
    /// Provides operations to call the getLevels method.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Kiota", "1.0.0")]
    #pragma warning disable CS1591
    public partial class LevelsRequestBuilder : BaseRequestBuilder
    #pragma warning restore CS1591
    {
        /// <summary>
        /// Gets an item from the BrivoNor.Sdk.api.levels.item collection
        /// </summary>
        /// <param name="position">Unique identifier of the item</param>
        /// <returns>A <see cref="global::BrivoNor.Sdk.Api.Levels.Item.WithLevelItemRequestBuilder"/></returns>
        public global::BrivoNor.Sdk.Api.Levels.Item.WithLevelItemRequestBuilder this[int position]
        {
            // Each access builds a fresh item builder; nothing is cached.
            get
            {
                // The parent path parameters are copied so adding the level key does not change
                // this builder's own dictionary.
                var urlTplParams = new Dictionary<string, object>(PathParameters);
                // Add throws if PathParameters already holds a "level" key; the value fills the
                // {level} segment of the item URL template.
                urlTplParams.Add("level", position);
                return new global::BrivoNor.Sdk.Api.Levels.Item.WithLevelItemRequestBuilder(urlTplParams, RequestAdapter);
            }
        }
        /// <summary>
        /// Gets an item from the BrivoNor.Sdk.api.levels.item collection
        /// </summary>
        /// <param name="position">Unique identifier of the item</param>
        /// <returns>A <see cref="global::BrivoNor.Sdk.Api.Levels.Item.WithLevelItemRequestBuilder"/></returns>
        [Obsolete("This indexer is deprecated and will be removed in the next major version. Use the one with the typed parameter instead.")]
        public global::BrivoNor.Sdk.Api.Levels.Item.WithLevelItemRequestBuilder this[string position]
        {
            // The string form skips the level key when the text is null, empty or whitespace.
            get
            {
                // Copied for the same reason as the typed indexer, so the parent dictionary stays
                // unchanged.
                var urlTplParams = new Dictionary<string, object>(PathParameters);
                // With a blank position, no "level" parameter is set and the {level} segment of
                // the item template stays unfilled.
                if (!String.IsNullOrWhiteSpace(position)) urlTplParams.Add("level", position);
                // The item builder is returned even when no level was added.
                return new global::BrivoNor.Sdk.Api.Levels.Item.WithLevelItemRequestBuilder(urlTplParams, RequestAdapter);
            }
        }
        /// <summary>
        /// Instantiates a new <see cref="global::BrivoNor.Sdk.Api.Levels.LevelsRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="pathParameters">Path parameters for the request</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public LevelsRequestBuilder(Dictionary<string, object> pathParameters, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/levels", pathParameters)
        {
        }
        /// <summary>
        /// Instantiates a new <see cref="global::BrivoNor.Sdk.Api.Levels.LevelsRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="rawUrl">The raw URL to use for the request builder.</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public LevelsRequestBuilder(string rawUrl, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/levels", rawUrl)
        {
        }
        /// <summary>
        /// Level catalog
        /// </summary>
        /// <param name="requestConfiguration">Configuration for the request such as headers, query parameters, and middleware options.</param>
        /// <param name="cancellationToken">Cancellation token to use when cancelling requests</param>
        /// <returns>A List&lt;global::BrivoNor.Sdk.Api.Levels.Levels&gt;</returns>
        public async Task<List<global::BrivoNor.Sdk.Api.Levels.Levels>?> GetAsync(Action<RequestConfiguration<DefaultQueryParameters>>? requestConfiguration = default, CancellationToken cancellationToken = default)
        {
            #pragma warning disable CS0618
            // The GET carries only the JSON Accept header and the caller's configuration.
            var requestInfo = ToGetRequestInformation(requestConfiguration);
            // Each array element is created through the Levels factory; no error mapping is given,
            // so no status code maps to a typed error here.
            var collectionResult = await RequestAdapter.SendCollectionAsync<global::BrivoNor.Sdk.Api.Levels.Levels>(requestInfo, global::BrivoNor.Sdk.Api.Levels.Levels.CreateFromDiscriminatorValue, default, cancellationToken);
            // A null collection result stays null rather than becoming an empty list.
            return collectionResult?.AsList();
            #pragma warning restore CS0618
        }
        /// <summary>
        /// Insert or replace a level.
        /// </summary>
        /// <returns>A <see cref="global::BrivoNor.Sdk.Models.LevelDetail"/></returns>
        /// <param name="body">The request body</param>
        /// <param name="requestConfiguration">Configuration for the request such as headers, query parameters, and middleware options.</param>
        /// <param name="cancellationToken">Cancellation token to use when cancelling requests</param>
        /// <exception cref="global::BrivoNor.Sdk.Models.HTTPValidationError">When receiving a 422 status code</exception>
        /// <exception cref="global::System.ArgumentNullException">When <paramref name="body"/> is <see langword="null"/></exception>
        public async Task<global::BrivoNor.Sdk.Models.LevelDetail?> PutAsync(global::BrivoNor.Sdk.Models.LevelUpsertRequest body, Action<RequestConfiguration<DefaultQueryParameters>>? requestConfiguration = default, CancellationToken cancellationToken = default)
        {
            // The body is checked here as well as in ToPutRequestInformation, so a null body fails
            // before any request object is built.
            _ = body ?? throw new ArgumentNullException(nameof(body));
            #pragma warning disable CS0618
            // Builds the PUT with the serialized body before the error mapping is set up.
            var requestInfo = ToPutRequestInformation(body, requestConfiguration);
            #pragma warning restore CS0618
            // Only status 422 maps to a typed error, HTTPValidationError; other failures are left
            // to the adapter's default handling.
            var errorMapping = new Dictionary<string, ParsableFactory<IParsable>>
            {
                { "422", global::BrivoNor.Sdk.Models.HTTPValidationError.CreateFromDiscriminatorValue },
            };
            #pragma warning disable CS0618
            // The same level detail shape is returned as by the item GET, reading back what the
            // service stored.
            return await RequestAdapter.SendAsync<global::BrivoNor.Sdk.Models.LevelDetail>(requestInfo, global::BrivoNor.Sdk.Models.LevelDetail.CreateFromDiscriminatorValue, errorMapping, cancellationToken);
            #pragma warning restore CS0618
        }
        /// <summary>
        /// Level catalog
        /// </summary>
        /// <param name="requestConfiguration">Configuration for the request such as headers, query parameters, and middleware options.</param>
        /// <returns>A <see cref="RequestInformation"/></returns>
        public RequestInformation ToGetRequestInformation(Action<RequestConfiguration<DefaultQueryParameters>>? requestConfiguration = default)
        {
            #pragma warning disable CS0618
            // Targets the collection URL with no level segment.
            var requestInfo = new RequestInformation(Method.GET, UrlTemplate, PathParameters);
            // Caller configuration is applied first, so a caller's Accept header survives the
            // TryAdd below.
            requestInfo.Configure(requestConfiguration);
            // JSON is the default Accept value when the caller set none.
            requestInfo.Headers.TryAdd("Accept", "application/json");
            // Returns the request unsent so callers can inspect or send it themselves.
            return requestInfo;
            #pragma warning restore CS0618
        }
        /// <summary>
        /// Insert or replace a level.
        /// </summary>
        /// <returns>A <see cref="RequestInformation"/></returns>
        /// <param name="body">The request body</param>
        /// <param name="requestConfiguration">Configuration for the request such as headers, query parameters, and middleware options.</param>
        /// <exception cref="global::System.ArgumentNullException">When <paramref name="body"/> is <see langword="null"/></exception>
        public RequestInformation ToPutRequestInformation(global::BrivoNor.Sdk.Models.LevelUpsertRequest body, Action<RequestConfiguration<DefaultQueryParameters>>? requestConfiguration = default)
        {
            // A null body throws before the request is built.
            _ = body ?? throw new ArgumentNullException(nameof(body));
            #pragma warning disable CS0618
            // PUT goes to the collection URL, not an item URL; the body alone identifies which
            // level is inserted or replaced.
            var requestInfo = new RequestInformation(Method.PUT, UrlTemplate, PathParameters);
            // Applied before the headers and body so caller configuration cannot be overwritten by
            // the JSON defaults below.
            requestInfo.Configure(requestConfiguration);
            // TryAdd keeps any Accept value the caller set during Configure.
            requestInfo.Headers.TryAdd("Accept", "application/json");
            // The body is serialized as JSON through the adapter's serialization writer factory,
            // so the adapter must be able to write application/json.
            requestInfo.SetContentFromParsable(RequestAdapter, "application/json", body);
            // Returned unsent; the content is already attached.
            return requestInfo;
            #pragma warning restore CS0618
        }
        /// <summary>
        /// Returns a request builder with the provided arbitrary URL. Using this method means any other path or query parameters are ignored.
        /// </summary>
        /// <param name="rawUrl">The raw URL to use for the request builder.</param>
        /// <returns>A <see cref="global::BrivoNor.Sdk.Api.Levels.LevelsRequestBuilder"/></returns>
        public global::BrivoNor.Sdk.Api.Levels.LevelsRequestBuilder WithUrl(string rawUrl)
        {
            // The raw URL replaces the template and path parameters, so any level indexer value is
            // not carried over.
            return new global::BrivoNor.Sdk.Api.Levels.LevelsRequestBuilder(rawUrl, RequestAdapter);
        }
        /// <summary>
        /// Level catalog
        /// </summary>
        [Obsolete("This class is deprecated. Please use the generic RequestConfiguration class generated by the generator.")]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Kiota", "1.0.0")]
        public partial class LevelsRequestBuilderGetRequestConfiguration : RequestConfiguration<DefaultQueryParameters>
        {
        }
        /// <summary>
        /// Insert or replace a level.
        /// </summary>
        [Obsolete("This class is deprecated. Please use the generic RequestConfiguration class generated by the generator.")]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Kiota", "1.0.0")]
        public partial class LevelsRequestBuilderPutRequestConfiguration : RequestConfiguration<DefaultQueryParameters>
        {
        }
    }
}
