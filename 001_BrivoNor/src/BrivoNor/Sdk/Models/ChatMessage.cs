using System;
using System.Collections.Generic;
using Microsoft.Kiota.Abstractions.Serialization;
using System.CodeDom.Compiler;
namespace BrivoNor.Sdk.Models {
    [GeneratedCode("Kiota", "1.0.0")]
    public class ChatMessage : IAdditionalDataHolder, IParsable 
    {
        /// <summary>Stores additional data not described in the OpenAPI description found when deserializing. Can be used for serialization as well.</summary>
        public IDictionary<string, object> AdditionalData { get; set; }
        /// <summary>The content property</summary>
        public string Content { get; set; }
        /// <summary>The createdAt property</summary>
        public DateTimeOffset? CreatedAt { get; set; }
        /// <summary>The extractedInfo property</summary>
        public UntypedNode ExtractedInfo { get; set; }
        /// <summary>The levelFinished property</summary>
        public ChatMessage_level_finished LevelFinished { get; set; }
        /// <summary>The messageId property</summary>
        public int? MessageId { get; set; }
        /// <summary>The role property</summary>
        public string Role { get; set; }
        /// <summary>The safetyFlag property</summary>
        public ChatMessage_safety_flag SafetyFlag { get; set; }
        /// <summary>
        /// Instantiates a new <see cref="global::BrivoNor.Sdk.Models.ChatMessage"/> and sets the default values.
        /// </summary>
        public ChatMessage()
        {
            AdditionalData = new Dictionary<string, object>();
        }
        /// <summary>
        /// Creates a new instance of the appropriate class based on discriminator value
        /// </summary>
        /// <returns>A <see cref="global::BrivoNor.Sdk.Models.ChatMessage"/></returns>
        /// <param name="parseNode">The parse node to use to read the discriminator value and create the object</param>
        public static global::BrivoNor.Sdk.Models.ChatMessage CreateFromDiscriminatorValue(IParseNode parseNode)
        {
            _ = parseNode ?? throw new ArgumentNullException(nameof(parseNode));
            return new global::BrivoNor.Sdk.Models.ChatMessage();
        }
        /// <summary>
        /// The deserialization information for the current model
        /// </summary>
        /// <returns>IDictionary<string, Action<IParseNode>></returns>
        public virtual IDictionary<string, Action<IParseNode>> GetFieldDeserializers()
        {
            return new Dictionary<string, Action<IParseNode>>
            {
                {"content", n => { Content = n.GetStringValue(); } },
                {"created_at", n => { CreatedAt = n.GetDateTimeOffsetValue(); } },
                {"extracted_info", n => { ExtractedInfo = n.GetObjectValue<global::Microsoft.Kiota.Abstractions.Serialization.UntypedNode>(global::Microsoft.Kiota.Abstractions.Serialization.UntypedNode.CreateFromDiscriminatorValue); } },
                {"level_finished", n => { LevelFinished = n.GetObjectValue<global::BrivoNor.Sdk.Models.ChatMessage.ChatMessage_level_finished>(global::BrivoNor.Sdk.Models.ChatMessage.ChatMessage_level_finished.CreateFromDiscriminatorValue); } },
                {"message_id", n => { MessageId = n.GetIntValue(); } },
                {"role", n => { Role = n.GetStringValue(); } },
                {"safety_flag", n => { SafetyFlag = n.GetObjectValue<global::BrivoNor.Sdk.Models.ChatMessage.ChatMessage_safety_flag>(global::BrivoNor.Sdk.Models.ChatMessage.ChatMessage_safety_flag.CreateFromDiscriminatorValue); } },
            };
        }
        /// <summary>
        /// Serializes information the current object
        /// </summary>
        /// <param name="writer">Serialization writer to use to serialize this model</param>
        public virtual void Serialize(ISerializationWriter writer)
        {
            _ = writer ?? throw new ArgumentNullException(nameof(writer));
            writer.WriteStringValue("content", Content);
            writer.WriteDateTimeOffsetValue("created_at", CreatedAt);
            writer.WriteObjectValue<global::Microsoft.Kiota.Abstractions.Serialization.UntypedNode>("extracted_info", ExtractedInfo);
            writer.WriteObjectValue<global::BrivoNor.Sdk.Models.ChatMessage.ChatMessage_level_finished>("level_finished", LevelFinished);
            writer.WriteIntValue("message_id", MessageId);
            writer.WriteStringValue("role", Role);
            writer.WriteObjectValue<global::BrivoNor.Sdk.Models.ChatMessage.ChatMessage_safety_flag>("safety_flag", SafetyFlag);
            writer.WriteAdditionalData(AdditionalData);
        }
        [GeneratedCode("Kiota", "1.0.0")]
        public class ChatMessage_level_finished : IComposedTypeWrapper, IParsable {
            /// <summary>Composed type representation for type <see cref="bool"/></summary>
            public bool? Boolean { get; set; }
            /// <summary>Composed type representation for type <see cref="global::BrivoNor.Sdk.Models.ChatMessage_level_finishedMember1"/></summary>
            public global::BrivoNor.Sdk.Models.ChatMessage_level_finishedMember1 ChatMessageLevelFinishedMember1 { get; set; }
            /// <summary>
            /// Creates a new instance of the appropriate class based on discriminator value
            /// </summary>
            /// <returns>A <see cref="global::BrivoNor.Sdk.Models.ChatMessage.ChatMessage_level_finished"/></returns>
            /// <param name="parseNode">The parse node to use to read the discriminator value and create the object</param>
            public static global::BrivoNor.Sdk.Models.ChatMessage.ChatMessage_level_finished CreateFromDiscriminatorValue(IParseNode parseNode) {
                _ = parseNode ?? throw new ArgumentNullException(nameof(parseNode));
                var result = new global::BrivoNor.Sdk.Models.ChatMessage.ChatMessage_level_finished();
                if (parseNode.GetBoolValue() is bool boolValue)
                {
                    result.Boolean = boolValue;
                }
                else
                {
                    result.ChatMessageLevelFinishedMember1 = new global::BrivoNor.Sdk.Models.ChatMessage_level_finishedMember1();
                }
                return result;
            }
            /// <summary>
            /// The deserialization information for the current model
            /// </summary>
            /// <returns>IDictionary<string, Action<IParseNode>></returns>
            public virtual IDictionary<string, Action<IParseNode>> GetFieldDeserializers()
            {
                if(ChatMessageLevelFinishedMember1 != null)
                    return ParseNodeHelper.MergeDeserializersForIntersectionWrapper(ChatMessageLevelFinishedMember1);
                else
                    return new Dictionary<string, Action<IParseNode>>();
            }
            /// <summary>
            /// Serializes information the current object
            /// </summary>
            /// <param name="writer">Serialization writer to use to serialize this model</param>
            public virtual void Serialize(ISerializationWriter writer)
            {
                _ = writer ?? throw new ArgumentNullException(nameof(writer));
                if(Boolean != null)
                    writer.WriteBoolValue(null, Boolean.Value);
                else {
                    writer.WriteObjectValue<global::BrivoNor.Sdk.Models.ChatMessage_level_finishedMember1>(null, ChatMessageLevelFinishedMember1);
                }
            }
        }
        [GeneratedCode("Kiota", "1.0.0")]
        public class ChatMessage_safety_flag : IComposedTypeWrapper, IParsable {
            /// <summary>Composed type representation for type <see cref="bool"/></summary>
            public bool? Boolean { get; set; }
            /// <summary>Composed type representation for type <see cref="global::BrivoNor.Sdk.Models.ChatMessage_safety_flagMember1"/></summary>
            public global::BrivoNor.Sdk.Models.ChatMessage_safety_flagMember1 ChatMessageSafetyFlagMember1 { get; set; }
            /// <summary>
            /// Creates a new instance of the appropriate class based on discriminator value
            /// </summary>
            /// <returns>A <see cref="global::BrivoNor.Sdk.Models.ChatMessage.ChatMessage_safety_flag"/></returns>
            /// <param name="parseNode">The parse node to use to read the discriminator value and create the object</param>
            public static global::BrivoNor.Sdk.Models.ChatMessage.ChatMessage_safety_flag CreateFromDiscriminatorValue(IParseNode parseNode) {
                _ = parseNode ?? throw new ArgumentNullException(nameof(parseNode));
                var result = new global::BrivoNor.Sdk.Models.ChatMessage.ChatMessage_safety_flag();
                if (parseNode.GetBoolValue() is bool boolValue)
                {
                    result.Boolean = boolValue;
                }
                else
                {
                    result.ChatMessageSafetyFlagMember1 = new global::BrivoNor.Sdk.Models.ChatMessage_safety_flagMember1();
                }
                return result;
            }
            /// <summary>
            /// The deserialization information for the current model
            /// </summary>
            /// <returns>IDictionary<string, Action<IParseNode>></returns>
            public virtual IDictionary<string, Action<IParseNode>> GetFieldDeserializers()
            {
                if(ChatMessageSafetyFlagMember1 != null)
                    return ParseNodeHelper.MergeDeserializersForIntersectionWrapper(ChatMessageSafetyFlagMember1);
                else
                    return new Dictionary<string, Action<IParseNode>>();
            }
            /// <summary>
            /// Serializes information the current object
            /// </summary>
            /// <param name="writer">Serialization writer to use to serialize this model</param>
            public virtual void Serialize(ISerializationWriter writer)
            {
                _ = writer ?? throw new ArgumentNullException(nameof(writer));
                if(Boolean != null)
                    writer.WriteBoolValue(null, Boolean.Value);
                else {
                    writer.WriteObjectValue<global::BrivoNor.Sdk.Models.ChatMessage_safety_flagMember1>(null, ChatMessageSafetyFlagMember1);
                }
            }
        }
    }
}
