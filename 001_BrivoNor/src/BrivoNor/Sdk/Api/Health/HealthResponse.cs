using Microsoft.Kiota.Abstractions.Serialization;
using System;
namespace BrivoNor.Sdk.Api.Health
{
    [Obsolete("This class is obsolete. Use HealthGetResponse instead.")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Kiota", "1.0.0")]
    #pragma warning disable CS1591
    public partial class HealthResponse : global::BrivoNor.Sdk.Api.Health.HealthGetResponse, IParsable 
    #pragma warning restore CS1591
    {
        /// <summary>
        /// Creates a new instance of the appropriate class based on discriminator value
        /// </summary>
        /// <param name="parseNode">The parse node to use to read the discriminator value and create the object</param>
        /// <returns>A <see cref="global::BrivoNor.Sdk.Api.Health.HealthResponse"/></returns>
        public static new global::BrivoNor.Sdk.Api.Health.HealthResponse CreateFromDiscriminatorValue(IParseNode parseNode)
        {
            _ = parseNode ?? throw new ArgumentNullException(nameof(parseNode));
            return new global::BrivoNor.Sdk.Api.Health.HealthResponse();
        }
    }
}
