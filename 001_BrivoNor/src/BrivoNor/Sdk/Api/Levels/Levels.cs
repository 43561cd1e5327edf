using Microsoft.Kiota.Abstractions.Serialization;
using System;
using System.Collections.Generic;
namespace BrivoNor.Sdk.Api.Levels
{
    // The model declares no fields of its own; every property of a level entry in the catalogue
    // ends up in AdditionalData.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Kiota", "1.0.0")]
    #pragma warning disable CS1591
    public partial class Levels : IAdditionalDataHolder, IParsable 
    #pragma warning restore CS1591
    {
        /// <summary>Stores additional data not described in the OpenAPI description found when deserializing. Can be used for serialization as well.</summary>
        public IDictionary<string, object> AdditionalData { get; set; }
        /// <summary>
        /// Instantiates a new <see cref="global::BrivoNor.Sdk.Api.Levels.Levels"/> and sets the default values.
        /// </summary>
        public Levels()
        {
            // AdditionalData starts as an empty dictionary so Serialize can write it without a
            // null check.
            AdditionalData = new Dictionary<string, object>();
        }
        /// <summary>
        /// Creates a new instance of the <see cref="global::BrivoNor.Sdk.Api.Levels.Levels"/> and sets the default values.
        /// </summary>
        /// <param name="parseNode">The parse node to use to read the discriminator value and create the object</param>
        /// <returns>A <see cref="global::BrivoNor.Sdk.Api.Levels.Levels"/></returns>
        public static global::BrivoNor.Sdk.Api.Levels.Levels CreateFromDiscriminatorValue(IParseNode parseNode)
        {
            // A null parse node throws; otherwise no discriminator is read and a plain Levels is
            // always returned.
            _ = parseNode ?? throw new ArgumentNullException(nameof(parseNode));
            return new global::BrivoNor.Sdk.Api.Levels.Levels();
        }
        /// <summary>
        /// The deserialization information for the current model
        /// </summary>
        /// <returns>A IDictionary&lt;string, Action&lt;IParseNode&gt;&gt;</returns>
        public virtual IDictionary<string, Action<IParseNode>> GetFieldDeserializers()
        {
            // The map is empty, so the parser routes every incoming JSON property into
            // AdditionalData.
            return new Dictionary<string, Action<IParseNode>>
            {
            };
        }
        /// <summary>
        /// Serializes information the current object
        /// </summary>
        /// <param name="writer">Serialization writer to use to serialize this model</param>
        public virtual void Serialize(ISerializationWriter writer)
        {
            // A null writer throws before anything is written.
            _ = writer ?? throw new ArgumentNullException(nameof(writer));
            // Only AdditionalData is written, so serialization echoes back whatever was captured
            // on parse plus anything added by hand.
            writer.WriteAdditionalData(AdditionalData);
        }
    }
}
