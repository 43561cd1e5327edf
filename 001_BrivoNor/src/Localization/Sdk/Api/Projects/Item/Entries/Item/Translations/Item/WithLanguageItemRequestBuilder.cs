#pragma warning disable CS0618
using Localization.Sdk.Models;
using Microsoft.Kiota.Abstractions;
using Microsoft.Kiota.Abstractions.Serialization;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
namespace Localization.Sdk.Api.Projects.Item.Entries.Item.Translations.Item
{
#pragma warning disable CS0618
    /// <summary>
    /// Builds and executes requests for operations under \api\projects\{projectId}\entries\{entryId}\translations\{language}
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Kiota", "1.0.0")]
    public class WithLanguageItemRequestBuilder : BaseRequestBuilder
    {
        /// <summary>
        /// Instantiates a new <see cref="Localization.Sdk.Api.Projects.Item.Entries.Item.Translations.Item.WithLanguageItemRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="pathParameters">Path parameters for the request</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public WithLanguageItemRequestBuilder(Dictionary<string, object> pathParameters, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/projects/{projectId}/entries/{entryId}/translations/{language}", pathParameters)
        {
        }
        /// <summary>
        /// Updates the translation of an entry for a specific language. This endpoint can be used instead of the update entry endpoint if this use case fits better.
        /// </summary>
        /// <returns>A <see cref="global::Localization.Sdk.Models.EntryResponse"/></returns>
        /// <param name="body">The request body</param>
        /// <param name="cancellationToken">Cancellation token to use when cancelling requests</param>
        /// <param name="requestConfiguration">Configuration for the request such as headers, query parameters, and middleware options.</param>
        /// <exception cref="global::System.ArgumentNullException">When <paramref name="body"/> is <c>null</c></exception>
        /// <exception cref="global::Localization.Sdk.Models.ProblemDetails">When receiving a 409 status code</exception>
        public async Task<global::Localization.Sdk.Models.EntryResponse?> PutAsync(global::Localization.Sdk.Models.UpdateTranslationRequest body, Action<RequestConfiguration<DefaultQueryParameters>>? requestConfiguration = default, CancellationToken cancellationToken = default)
        {
            // A null body fails before anything is sent.
            _ = body ?? throw new ArgumentNullException(nameof(body));
            #pragma warning disable CS0618
            // The request targets one language of one entry, unlike the entry PUT, which changes
            // the primary text.
            var requestInfo = ToPutRequestInformation(body, requestConfiguration);
            // Only 409 is turned into a typed ProblemDetails error.
            var errorMapping = new Dictionary<string, ParsableFactory<IParsable>>
            {
                { "409", global::Localization.Sdk.Models.ProblemDetails.CreateFromDiscriminatorValue },
            };
            // May return null on an empty response; the returned entry is the whole entry, not
            // just the one translation.
            return await RequestAdapter.SendAsync<global::Localization.Sdk.Models.EntryResponse>(requestInfo, global::Localization.Sdk.Models.EntryResponse.CreateFromDiscriminatorValue, errorMapping, cancellationToken).ConfigureAwait(false);
            #pragma warning restore CS0618
        }
        /// <summary>
        /// Updates the translation of an entry for a specific language. This endpoint can be used instead of the update entry endpoint if this use case fits better.
        /// </summary>
        /// <returns>A <see cref="RequestInformation"/></returns>
        /// <param name="body">The request body</param>
        /// <param name="requestConfiguration">Configuration for the request such as headers, query parameters, and middleware options.</param>
        /// <exception cref="global::System.ArgumentNullException">When <paramref name="body"/> is <c>null</c></exception>
        public RequestInformation ToPutRequestInformation(global::Localization.Sdk.Models.UpdateTranslationRequest body, Action<RequestConfiguration<DefaultQueryParameters>>? requestConfiguration = default)
        {
            // Repeated here because this builder method can be called without going through
            // PutAsync.
            _ = body ?? throw new ArgumentNullException(nameof(body));
            #pragma warning disable CS0618
            // The language path segment comes from the parameters set by the translations indexer.
            var requestInfo = new RequestInformation(Method.PUT, UrlTemplate, PathParameters);
            requestInfo.Configure(requestConfiguration);
            // TryAdd keeps an Accept header already supplied by the configuration callback.
            requestInfo.Headers.TryAdd("Accept", "application/json, text/plain;q=0.9");
            // The body is serialized as JSON through the adapter's serialization writer factory.
            requestInfo.SetContentFromParsable(RequestAdapter, "application/json", body);
            return requestInfo;
            #pragma warning restore CS0618
        }
        /// <summary>
        /// Returns a request builder with the provided arbitrary URL. Using this method means any other path or query parameters are ignored.
        /// </summary>
        /// <returns>A <see cref="global::Localization.Sdk.Api.Projects.Item.Entries.Item.Translations.Item.WithLanguageItemRequestBuilder"/></returns>
        /// <param name="rawUrl">The raw URL to use for the request builder.</param>
        public global::Localization.Sdk.Api.Projects.Item.Entries.Item.Translations.Item.WithLanguageItemRequestBuilder WithUrl(string rawUrl)
        {
            // Path parameters held by this builder, including the language, are ignored for the
            // new raw URL.
            return new global::Localization.Sdk.Api.Projects.Item.Entries.Item.Translations.Item.WithLanguageItemRequestBuilder(rawUrl, RequestAdapter);
        }
        /// <summary>
        /// Instantiates a new <see cref="Localization.Sdk.Api.Projects.Item.Entries.Item.Translations.Item.WithLanguageItemRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="rawUrl">The raw URL to use for the request builder.</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public WithLanguageItemRequestBuilder(string rawUrl, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/projects/{projectId}/entries/{entryId}/translations/{language}", rawUrl)
        {
        }
        /// <summary>
        /// Configuration for the request such as headers, query parameters, and middleware options.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Kiota", "1.0.0")]
    #pragma warning disable CS1591
        #pragma warning disable CS0618
        [Obsolete("This class is deprecated. Please use the generic RequestConfiguration class generated by the generator.")]
        public class WithLanguageItemRequestBuilderPutRequestConfiguration : RequestConfiguration<DefaultQueryParameters>
        {
            public WithLanguageItemRequestBuilderPutRequestConfiguration() : base()
            {
            }
        }
    #pragma warning restore CS1591
        #pragma warning restore CS0618
    }
}
#pragma warning restore CS0618
