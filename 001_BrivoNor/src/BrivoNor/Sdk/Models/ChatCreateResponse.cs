#pragma warning disable CS0618
using Microsoft.Kiota.Abstractions.Serialization;
using System;
using System.Collections.Generic;
namespace BrivoNor.Sdk.Models
{
    [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
    public partial class ChatCreateResponse : IAdditionalDataHolder, IParsable
    {
        /// <summary>Stores additional data not described in the OpenAPI description found when deserializing. Can be used for serialization as well.</summary>
        public IDictionary<string, object> AdditionalData { get; set; }
        /// <summary>The chat_id property</summary>
        public string? ChatId { get; set; }
        /// <summary>The checkpoint property</summary>
        public global::BrivoNor.Sdk.Models.ChatCreateResponse.ChatCreateResponse_checkpoint? Checkpoint { get; set; }
        /// <summary>The created_at property</summary>
        public DateTimeOffset? CreatedAt { get; set; }
        /// <summary>The intro_message property</summary>
        public string? IntroMessage { get; set; }
        /// <summary>The level property</summary>
        public global::BrivoNor.Sdk.Models.ChatCreateResponse.ChatCreateResponse_level? Level { get; set; }
        /// <summary>The title property</summary>
        public global::BrivoNor.Sdk.Models.ChatCreateResponse.ChatCreateResponse_title? Title { get; set; }
        /// <summary>The user_id property</summary>
        public string? UserId { get; set; }
        /// <summary>
        /// Instantiates a new <see cref="global::BrivoNor.Sdk.Models.ChatCreateResponse"/> and sets the default values.
        /// </summary>
        public ChatCreateResponse()
        {
            // Starts empty rather than null so that WriteAdditionalData in Serialize and any extra
            // fields gathered while parsing always have a dictionary to use.
            AdditionalData = new Dictionary<string, object>();
        }
        /// <summary>
        /// Creates a new instance of the appropriate class based on discriminator value
        /// </summary>
        /// <returns>A <see cref="global::BrivoNor.Sdk.Models.ChatCreateResponse"/></returns>
        /// <param name="parseNode">The parse node to use to read the discriminator value and create the object</param>
        public static global::BrivoNor.Sdk.Models.ChatCreateResponse CreateFromDiscriminatorValue(IParseNode parseNode)
        {
            // A null node throws at once; otherwise the node is not read, because this type has no
            // discriminator and every reply maps to the same class.
            _ = parseNode ?? throw new global::System.ArgumentNullException(nameof(parseNode));
            return new global::BrivoNor.Sdk.Models.ChatCreateResponse();
        }
        /// <summary>
        /// The deserialization information for the current model
        /// </summary>
        /// <returns>A IDictionary<string, Action<IParseNode>></returns>
        public virtual IDictionary<string, Action<IParseNode>> GetFieldDeserializers()
        {
            // Keys are the wire names in snake_case, so renaming a property leaves the wire format
            // alone, but changing a key here breaks reading that field. A field whose key is
            // absent is left null.
            return new Dictionary<string, Action<IParseNode>>
            {
                { "chat_id", n => { ChatId = n.GetStringValue(); } },
                { "checkpoint", n => { Checkpoint = n.GetObjectValue<global::BrivoNor.Sdk.Models.ChatCreateResponse.ChatCreateResponse_checkpoint>(global::BrivoNor.Sdk.Models.ChatCreateResponse.ChatCreateResponse_checkpoint.CreateFromDiscriminatorValue); } },
                { "created_at", n => { CreatedAt = n.GetDateTimeOffsetValue(); } },
                { "intro_message", n => { IntroMessage = n.GetStringValue(); } },
                { "level", n => { Level = n.GetObjectValue<global::BrivoNor.Sdk.Models.ChatCreateResponse.ChatCreateResponse_level>(global::BrivoNor.Sdk.Models.ChatCreateResponse.ChatCreateResponse_level.CreateFromDiscriminatorValue); } },
                { "title", n => { Title = n.GetObjectValue<global::BrivoNor.Sdk.Models.ChatCreateResponse.ChatCreateResponse_title>(global::BrivoNor.Sdk.Models.ChatCreateResponse.ChatCreateResponse_title.CreateFromDiscriminatorValue); } },
                { "user_id", n => { UserId = n.GetStringValue(); } },
            };
        }
        /// <summary>
        /// Serializes information the current object
        /// </summary>
        /// <param name="writer">Serialization writer to use to serialize this model</param>
        public virtual void Serialize(ISerializationWriter writer)
        {
            // Fields are written in the same order as the deserializer map, and AdditionalData
            // goes last so that unknown fields kept from parsing come back out with the rest.
            _ = writer ?? throw new global::System.ArgumentNullException(nameof(writer));
            writer.WriteStringValue("chat_id", ChatId);
            // The checkpoint wrapper writes itself with a null key, so its bare int or object ends
            // up under "checkpoint" instead of being nested once more.
            writer.WriteObjectValue<global::BrivoNor.Sdk.Models.ChatCreateResponse.ChatCreateResponse_checkpoint>("checkpoint", Checkpoint);
            writer.WriteDateTimeOffsetValue("created_at", CreatedAt);
            writer.WriteStringValue("intro_message", IntroMessage);
            writer.WriteObjectValue<global::BrivoNor.Sdk.Models.ChatCreateResponse.ChatCreateResponse_level>("level", Level);
            writer.WriteObjectValue<global::BrivoNor.Sdk.Models.ChatCreateResponse.ChatCreateResponse_title>("title", Title);
            writer.WriteStringValue("user_id", UserId);
            writer.WriteAdditionalData(AdditionalData);
        }
        /// <summary>
        /// Composed type wrapper for classes ChatCreateResponse_checkpointMember1, int
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
        public partial class ChatCreateResponse_checkpoint : IComposedTypeWrapper, IParsable
        {
            /// <summary>Composed type representation for type ChatCreateResponse_checkpointMember1</summary>
            public global::BrivoNor.Sdk.Models.ChatCreateResponse_checkpointMember1? ChatCreateResponseCheckpointMember1 { get; set; }
            /// <summary>Composed type representation for type int</summary>
            public int? Integer { get; set; }
            /// <summary>
            /// Creates a new instance of the appropriate class based on discriminator value
            /// </summary>
            /// <returns>A <see cref="global::BrivoNor.Sdk.Models.ChatCreateResponse.ChatCreateResponse_checkpoint"/></returns>
            /// <param name="parseNode">The parse node to use to read the discriminator value and create the object</param>
            public static global::BrivoNor.Sdk.Models.ChatCreateResponse.ChatCreateResponse_checkpoint CreateFromDiscriminatorValue(IParseNode parseNode)
            {
                // The node is read here, not only created from, so a null node has to fail before
                // GetIntValue is called.
                _ = parseNode ?? throw new global::System.ArgumentNullException(nameof(parseNode));
                var result = new global::BrivoNor.Sdk.Models.ChatCreateResponse.ChatCreateResponse_checkpoint();
                // The int is tried first. Anything that does not read as an int, including an
                // object or a missing value, falls to the object member, so exactly one of the two
                // properties is set after parsing.
                if (parseNode.GetIntValue() is int integerValue)
                    result.Integer = integerValue;
                else
                    result.ChatCreateResponseCheckpointMember1 = new global::BrivoNor.Sdk.Models.ChatCreateResponse_checkpointMember1();
                return result;
            }
            /// <summary>
            /// The deserialization information for the current model
            /// </summary>
            /// <returns>A IDictionary<string, Action<IParseNode>></returns>
            public virtual IDictionary<string, Action<IParseNode>> GetFieldDeserializers()
            {
                // Only the object member has fields to fill. When the value was an int there is
                // nothing more to read, and an empty map is returned.
                if (ChatCreateResponseCheckpointMember1 != null)
                {
                    return ParseNodeHelper.MergeDeserializersForIntersectionWrapper(ChatCreateResponseCheckpointMember1);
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
                // The int wins if both members are set. Writing with a null key puts the value
                // directly in the field the parent already opened.
                if (Integer != null)
                {
                    writer.WriteIntValue(null, Integer);
                }
                else
                {
                    writer.WriteObjectValue<global::BrivoNor.Sdk.Models.ChatCreateResponse_checkpointMember1>(null, ChatCreateResponseCheckpointMember1);
                }
            }
        }
    }
}
#pragma warning restore CS0618
