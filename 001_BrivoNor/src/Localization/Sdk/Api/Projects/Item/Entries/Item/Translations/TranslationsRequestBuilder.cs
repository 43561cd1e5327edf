#pragma warning disable CS0618
using Localization.Sdk.Api.Projects.Item.Entries.Item.Translations.Item;
using Microsoft.Kiota.Abstractions;
using System.Collections.Generic;
namespace Localization.Sdk.Api.Projects.Item.Entries.Item.Translations
{
#pragma warning disable CS0618
    /// <summary>
    /// Builds and executes requests for operations under \api\projects\{projectId}\entries\{entryId}\translations
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Kiota", "1.0.0")]
    public class TranslationsRequestBuilder : BaseRequestBuilder
    {
        /// <summary>
        /// Gets an item from the Localization.Sdk.api.projects.item.entries.item.translations.item collection
        /// </summary>
        /// <param name="position">Unique identifier of the item</param>
        /// <returns>A <see cref="global::Localization.Sdk.Api.Projects.Item.Entries.Item.Translations.Item.WithLanguageItemRequestBuilder"/></returns>
        public global::Localization.Sdk.Api.Projects.Item.Entries.Item.Translations.Item.WithLanguageItemRequestBuilder this[string position]
        {
            get
            {
                // The parent's parameters are copied so adding a language does not change the
                // dictionary shared with this builder.
                var urlTplParams = new Dictionary<string, object>(PathParameters);
                // Add throws if "language" is already present, so the parent dictionary is
                // expected never to hold that key.
                urlTplParams.Add("language", position);
                // For example, translations["de"] targets
                // projects/{projectId}/entries/{entryId}/translations/de.
                return new global::Localization.Sdk.Api.Projects.Item.Entries.Item.Translations.Item.WithLanguageItemRequestBuilder(urlTplParams, RequestAdapter);
            }
        }

        /// <summary>
        /// Instantiates a new <see cref="Localization.Sdk.Api.Projects.Item.Entries.Item.Translations.TranslationsRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="pathParameters">Path parameters for the request</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public TranslationsRequestBuilder(Dictionary<string, object> pathParameters, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/projects/{projectId}/entries/{entryId}/translations", pathParameters)
        {
        }
        /// <summary>
        /// Instantiates a new <see cref="Localization.Sdk.Api.Projects.Item.Entries.Item.Translations.TranslationsRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="rawUrl">The raw URL to use for the request builder.</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public TranslationsRequestBuilder(string rawUrl, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/projects/{projectId}/entries/{entryId}/translations", rawUrl)
        {
        }
    }
#pragma warning restore CS0618
}
#pragma warning restore CS0618
