#pragma warning disable CS0618
using Microsoft.Kiota.Abstractions.Serialization;
using System;
using System.Collections.Generic;
namespace BrivoNor.Sdk.Models
{
    [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
    public partial class ChatCreateResponse_levelMember1 : IAdditionalDataHolder, IParsable
    {
        /// <summary>Stores additional data not described in the OpenAPI description found when deserializing. Can be used for serialization as well.</summary>
        public IDictionary<string, object> AdditionalData { get; set; }

        /// <summary>
        /// Instantiates a new <see cref="global::BrivoNor.Sdk.Models.ChatCreateResponse_levelMember1"/> and sets the default values.
        /// </summary>
        public ChatCreateResponse_levelMember1()
        {
            // Starts empty so that every property of the level object is kept as additional data,
            // because this type declares no fields of its own.
            AdditionalData = new Dictionary<string, object>();
        }
        /// <summary>
        /// Creates a new instance of the appropriate class based on discriminator value
        /// </summary>
        /// <returns>A <see cref="global::BrivoNor.Sdk.Models.ChatCreateResponse_levelMember1"/></returns>
        /// <param name="parseNode">The parse node to use to read the discriminator value and create the object</param>
        public static global::BrivoNor.Sdk.Models.ChatCreateResponse_levelMember1 CreateFromDiscriminatorValue(IParseNode parseNode)
        {
            // The node only guards against null. The level object has no discriminator, so it
            // always produces this one type.
            _ = parseNode ?? throw new global::System.ArgumentNullException(nameof(parseNode));
            return new global::BrivoNor.Sdk.Models.ChatCreateResponse_levelMember1();
        }
        /// <summary>
        /// The deserialization information for the current model
        /// </summary>
        /// <returns>A IDictionary<string, Action<IParseNode>></returns>
        public virtual IDictionary<string, Action<IParseNode>> GetFieldDeserializers()
        {
            // The map is empty, so every property of the level object goes to AdditionalData
            // during parsing.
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
            // The only content is AdditionalData, so an object parsed and written back out keeps
            // all its properties.
            _ = writer ?? throw new global::System.ArgumentNullException(nameof(writer));
            writer.WriteAdditionalData(AdditionalData);
        }
    }
}
#pragma warning restore CS0618
