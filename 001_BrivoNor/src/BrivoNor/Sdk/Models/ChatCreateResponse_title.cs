#pragma warning disable CS0618
using Microsoft.Kiota.Abstractions.Serialization;
using System;
using System.Collections.Generic;
namespace BrivoNor.Sdk.Models
{
    public partial class ChatCreateResponse : IAdditionalDataHolder, IParsable
    {
        /// <summary>
        /// Composed type wrapper for classes ChatCreateResponse_titleMember1, string
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
        public partial class ChatCreateResponse_title : IComposedTypeWrapper, IParsable
        {
            /// <summary>Composed type representation for type ChatCreateResponse_titleMember1</summary>
            public global::BrivoNor.Sdk.Models.ChatCreateResponse_titleMember1? ChatCreateResponseTitleMember1 { get; set; }
            /// <summary>Composed type representation for type string</summary>
            public string? String { get; set; }
            /// <summary>
            /// Creates a new instance of the appropriate class based on discriminator value
            /// </summary>
            /// <returns>A <see cref="global::BrivoNor.Sdk.Models.ChatCreateResponse.ChatCreateResponse_title"/></returns>
            /// <param name="parseNode">The parse node to use to read the discriminator value and create the object</param>
            public static global::BrivoNor.Sdk.Models.ChatCreateResponse.ChatCreateResponse_title CreateFromDiscriminatorValue(IParseNode parseNode)
            {
                // The node is read to pick the member, so a null node has to fail before
                // GetStringValue is called.
                _ = parseNode ?? throw new global::System.ArgumentNullException(nameof(parseNode));
                var result = new global::BrivoNor.Sdk.Models.ChatCreateResponse.ChatCreateResponse_title();
                // Text is tried first, so a title such as "Intro" sets String. Any value that does
                // not read as a string, including null, sets the object member instead.
                if (parseNode.GetStringValue() is string stringValue)
                    result.String = stringValue;
                else
                    result.ChatCreateResponseTitleMember1 = new global::BrivoNor.Sdk.Models.ChatCreateResponse_titleMember1();
                return result;
            }
            /// <summary>
            /// The deserialization information for the current model
            /// </summary>
            /// <returns>A IDictionary<string, Action<IParseNode>></returns>
            public virtual IDictionary<string, Action<IParseNode>> GetFieldDeserializers()
            {
                // Only the object member has fields to fill. When the title was text there is
                // nothing more to read, and an empty map is returned.
                if (ChatCreateResponseTitleMember1 != null)
                {
                    return ParseNodeHelper.MergeDeserializersForIntersectionWrapper(ChatCreateResponseTitleMember1);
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
                // The string takes priority if both members are set, and an empty string still
                // counts as set. The null key writes the value straight into the parent's "title"
                // field.
                if (String != null)
                {
                    writer.WriteStringValue(null, String);
                }
                else
                {
                    writer.WriteObjectValue<global::BrivoNor.Sdk.Models.ChatCreateResponse_titleMember1>(null, ChatCreateResponseTitleMember1);
                }
            }
        }
    }
}
#pragma warning restore CS0618
