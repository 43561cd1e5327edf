#pragma warning disable CS0618
using Microsoft.Kiota.Abstractions.Serialization;
using System;
using System.Collections.Generic;
namespace BrivoNor.Sdk.Models
{
    public partial class ChatCreateResponse : IAdditionalDataHolder, IParsable
    {
        /// <summary>
        /// Composed type wrapper for classes ChatCreateResponse_levelMember1, int
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
        public partial class ChatCreateResponse_level : IComposedTypeWrapper, IParsable
        {
            /// <summary>Composed type representation for type ChatCreateResponse_levelMember1</summary>
            public global::BrivoNor.Sdk.Models.ChatCreateResponse_levelMember1? ChatCreateResponseLevelMember1 { get; set; }
            /// <summary>Composed type representation for type int</summary>
            public int? Integer { get; set; }
            /// <summary>
            /// Creates a new instance of the appropriate class based on discriminator value
            /// </summary>
            /// <returns>A <see cref="global::BrivoNor.Sdk.Models.ChatCreateResponse.ChatCreateResponse_level"/></returns>
            /// <param name="parseNode">The parse node to use to read the discriminator value and create the object</param>
            public static global::BrivoNor.Sdk.Models.ChatCreateResponse.ChatCreateResponse_level CreateFromDiscriminatorValue(IParseNode parseNode)
            {
                // The node is read to pick the member, so a null node has to fail before
                // GetIntValue is called.
                _ = parseNode ?? throw new global::System.ArgumentNullException(nameof(parseNode));
                var result = new global::BrivoNor.Sdk.Models.ChatCreateResponse.ChatCreateResponse_level();
                // A level that reads as an int, for example 3, sets Integer. Any other value,
                // including null, sets the object member instead, so exactly one of the two is set
                // after parsing.
                if (parseNode.GetIntValue() is int integerValue)
                    result.Integer = integerValue;
                else
                    result.ChatCreateResponseLevelMember1 = new global::BrivoNor.Sdk.Models.ChatCreateResponse_levelMember1();
                return result;
            }
            /// <summary>
            /// The deserialization information for the current model
            /// </summary>
            /// <returns>A IDictionary<string, Action<IParseNode>></returns>
            public virtual IDictionary<string, Action<IParseNode>> GetFieldDeserializers()
            {
                // Only the object member has fields to fill. When the level was a plain int there
                // is nothing more to read, and an empty map is returned.
                if (ChatCreateResponseLevelMember1 != null)
                {
                    return ParseNodeHelper.MergeDeserializersForIntersectionWrapper(ChatCreateResponseLevelMember1);
                }
                return new Dictionary<string, Action<IParseNode>>();
            }
            /// <summary>
            /// Serializes information the current object
            /// </summary>
            /// <param name="writer">Serialization writer to use to serialize this model</param>
            public virtual void Serialize(ISerializationWriter writer)
            {
                _ = writer ?? throw new global::System.ArgumentNullException(nameof(writer));
                // The int takes priority if both members are set. The null key writes the value
                // straight into the parent's "level" field.
                if (Integer != null)
                {
                    writer.WriteIntValue(null, Integer);
                }
                else
                {
                    writer.WriteObjectValue<global::BrivoNor.Sdk.Models.ChatCreateResponse_levelMember1>(null, ChatCreateResponseLevelMember1);
                }
            }
        }
    }
}
#pragma warning restore CS0618
