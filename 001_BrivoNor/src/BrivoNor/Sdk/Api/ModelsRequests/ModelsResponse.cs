using Microsoft.Kiota.Abstractions.Serialization;
using System;
using System.CodeDom.Compiler;
namespace BrivoNor.Sdk.Api.ModelsRequests
{
    // Kept as a subclass of ModelsGetResponse so older code typed against this class still
    // compiles while the obsolete GetAsync is in use.
    [Obsolete("This class is obsolete. Use ModelsGetResponse instead.")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Kiota", "1.0.0")]
    #pragma warning disable CS1591
    public partial class ModelsResponse : global::BrivoNor.Sdk.Api.ModelsRequests.ModelsGetResponse, IParsable 
    #pragma warning restore CS1591
    {
        /// <summary>
        /// Creates a new instance of the <see cref="global::BrivoNor.Sdk.Api.ModelsRequests.ModelsResponse"/> and sets the default values.
        /// </summary>
        /// <param name="parseNode">The parse node to use to read the discriminator value and create the object</param>
        /// <returns>A <see cref="global::BrivoNor.Sdk.Api.ModelsRequests.ModelsResponse"/></returns>
        public static new global::BrivoNor.Sdk.Api.ModelsRequests.ModelsResponse CreateFromDiscriminatorValue(IParseNode parseNode)
        {
            // A null parse node throws even though the node is not otherwise read; no
            // discriminator is inspected, so the result is always this concrete type.
            _ = parseNode ?? throw new ArgumentNullException(nameof(parseNode));
            return new global::BrivoNor.Sdk.Api.ModelsRequests.ModelsResponse();
        }
    }
}
