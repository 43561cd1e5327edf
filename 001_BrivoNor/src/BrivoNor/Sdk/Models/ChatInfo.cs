using System;
using System.Collections.Generic;
using Microsoft.Kiota.Abstractions.Serialization;
using System.CodeDom.Compiler;
namespace BrivoNor.Sdk.Models {
    [GeneratedCode("Kiota", "1.0.0")]
    public class ChatInfo : IAdditionalDataHolder, IParsable 
    {
        /// <summary>Stores additional data not described in the OpenAPI description found when deserializing. Can be used for serialization as well.</summary>
        public IDictionary<string, object> AdditionalData { get; set; }
        /// <summary>The chatId property</summary>
        public string ChatId { get; set; }
        /// <summary>The checkpoint property</summary>
        public ChatInfo_checkpoint Checkpoint { get; set; }
        /// <summary>The createdAt property</summary>
        public DateTimeOffset? CreatedAt { get; set; }
        /// <summary>The lastMessageAt property</summary>
        public ChatInfo_last_message_at LastMessageAt { get; set; }
        /// <summary>The level property</summary>
        public ChatInfo_level Level { get; set; }
        /// <summary>The messageCount property</summary>
        public int? MessageCount { get; set; }
        /// <summary>The title property</summary>
        public ChatInfo_title Title { get; set; }
        /// <summary>The userId property</summary>
        public string UserId { get; set; }
        /// <summary>
        /// Instantiates a new <see cref="global::BrivoNor.Sdk.Models.ChatInfo"/> and sets the default values.
        /// </summary>
        public ChatInfo()
        {
            AdditionalData = new Dictionary<string, object>();
        }
        /// <summary>
        /// Creates a new instance of the appropriate class based on discriminator value
        /// </summary>
        /// <returns>A <see cref="global::BrivoNor.Sdk.Models.ChatInfo"/></returns>
        /// <param name="parseNode">The parse node to use to read the discriminator value and create the object</param>
        public static global::BrivoNor.Sdk.Models.ChatInfo CreateFromDiscriminatorValue(IParseNode parseNode)
        {
            _ = parseNode ?? throw new ArgumentNullException(nameof(parseNode));
            return new global::BrivoNor.Sdk.Models.ChatInfo();
        }
        /// <summary>
        /// The deserialization information for the current model
        /// </summary>
        /// <returns>IDictionary<string, Action<IParseNode>></returns>
        public virtual IDictionary<string, Action<IParseNode>> GetFieldDeserializers()
        {
            return new Dictionary<string, Action<IParseNode>>
            {
                {"chat_id", n => { ChatId = n.GetStringValue(); } },
                {"checkpoint", n => { Checkpoint = n.GetObjectValue<global::BrivoNor.Sdk.Models.ChatInfo.ChatInfo_checkpoint>(global::BrivoNor.Sdk.Models.ChatInfo.ChatInfo_checkpoint.CreateFromDiscriminatorValue); } },
                {"created_at", n => { CreatedAt = n.GetDateTimeOffsetValue(); } },
                {"last_message_at", n => { LastMessageAt = n.GetObjectValue<global::BrivoNor.Sdk.Models.ChatInfo.ChatInfo_last_message_at>(global::BrivoNor.Sdk.Models.ChatInfo.ChatInfo_last_message_at.CreateFromDiscriminatorValue); } },
                {"level", n => { Level = n.GetObjectValue<global::BrivoNor.Sdk.Models.ChatInfo.ChatInfo_level>(global::BrivoNor.Sdk.Models.ChatInfo.ChatInfo_level.CreateFromDiscriminatorValue); } },
                {"message_count", n => { MessageCount = n.GetIntValue(); } },
                {"title", n => { Title = n.GetObjectValue<global::BrivoNor.Sdk.Models.ChatInfo.ChatInfo_title>(global::BrivoNor.Sdk.Models.ChatInfo.ChatInfo_title.CreateFromDiscriminatorValue); } },
                {"user_id", n => { UserId = n.GetStringValue(); } },
            };
        }
        /// <summary>
        /// Serializes information the current object
        /// </summary>
        /// <param name="writer">Serialization writer to use to serialize this model</param>
        public virtual void Serialize(ISerializationWriter writer)
        {
            _ = writer ?? throw new ArgumentNullException(nameof(writer));
            writer.WriteStringValue("chat_id", ChatId);
            writer.WriteObjectValue<global::BrivoNor.Sdk.Models.ChatInfo.ChatInfo_checkpoint>("checkpoint", Checkpoint);
            writer.WriteDateTimeOffsetValue("created_at", CreatedAt);
            writer.WriteObjectValue<global::BrivoNor.Sdk.Models.ChatInfo.ChatInfo_last_message_at>("last_message_at", LastMessageAt);
            writer.WriteObjectValue<global::BrivoNor.Sdk.Models.ChatInfo.ChatInfo_level>("level", Level);
            writer.WriteIntValue("message_count", MessageCount);
            writer.WriteObjectValue<global::BrivoNor.Sdk.Models.ChatInfo.ChatInfo_title>("title", Title);
            writer.WriteStringValue("user_id", UserId);
            writer.WriteAdditionalData(AdditionalData);
        }
        [GeneratedCode("Kiota", "1.0.0")]
        public class ChatInfo_checkpoint : IComposedTypeWrapper, IParsable {
            /// <summary>Composed type representation for type <see cref="global::BrivoNor.Sdk.Models.ChatInfo_checkpointMember1"/></summary>
            public global::BrivoNor.Sdk.Models.ChatInfo_checkpointMember1 ChatInfoCheckpointMember1 { get; set; }
            /// <summary>Composed type representation for type <see cref="int"/></summary>
            public int? Integer { get; set; }
            /// <summary>
            /// Creates a new instance of the appropriate class based on discriminator value
            /// </summary>
            /// <returns>A <see cref="global::BrivoNor.Sdk.Models.ChatInfo.ChatInfo_checkpoint"/></returns>
            /// <param name="parseNode">The parse node to use to read the discriminator value and create the object</param>
            public static global::BrivoNor.Sdk.Models.ChatInfo.ChatInfo_checkpoint CreateFromDiscriminatorValue(IParseNode parseNode) {
                _ = parseNode ?? throw new ArgumentNullException(nameof(parseNode));
                var result = new global::BrivoNor.Sdk.Models.ChatInfo.ChatInfo_checkpoint();
                if (parseNode.GetIntValue() is int intValue)
                {
                    result.Integer = intValue;
                }
                else
                {
                    result.ChatInfoCheckpointMember1 = new global::BrivoNor.Sdk.Models.ChatInfo_checkpointMember1();
                }
                return result;
            }
            /// <summary>
            /// The deserialization information for the current model
            /// </summary>
            /// <returns>IDictionary<string, Action<IParseNode>></returns>
            public virtual IDictionary<string, Action<IParseNode>> GetFieldDeserializers()
            {
                if(ChatInfoCheckpointMember1 != null)
                    return ParseNodeHelper.MergeDeserializersForIntersectionWrapper(ChatInfoCheckpointMember1);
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
                if(Integer != null)
                    writer.WriteIntValue(null, Integer.Value);
                else {
                    writer.WriteObjectValue<global::BrivoNor.Sdk.Models.ChatInfo_checkpointMember1>(null, ChatInfoCheckpointMember1);
                }
            }
        }
        [GeneratedCode("Kiota", "1.0.0")]
        public class ChatInfo_last_message_at : IComposedTypeWrapper, IParsable {
            /// <summary>Composed type representation for type <see cref="global::BrivoNor.Sdk.Models.ChatInfo_last_message_atMember1"/></summary>
            public global::BrivoNor.Sdk.Models.ChatInfo_last_message_atMember1 ChatInfoLastMessageAtMember1 { get; set; }
            /// <summary>Composed type representation for type <see cref="global::System.DateTimeOffset"/></summary>
            public global::System.DateTimeOffset? DateTimeOffset { get; set; }
            /// <summary>
            /// Creates a new instance of the appropriate class based on discriminator value
            /// </summary>
            /// <returns>A <see cref="global::BrivoNor.Sdk.Models.ChatInfo.ChatInfo_last_message_at"/></returns>
            /// <param name="parseNode">The parse node to use to read the discriminator value and create the object</param>
            public static global::BrivoNor.Sdk.Models.ChatInfo.ChatInfo_last_message_at CreateFromDiscriminatorValue(IParseNode parseNode) {
                _ = parseNode ?? throw new ArgumentNullException(nameof(parseNode));
                var result = new global::BrivoNor.Sdk.Models.ChatInfo.ChatInfo_last_message_at();
                if (parseNode.GetDateTimeOffsetValue() is global::System.DateTimeOffset dateTimeOffsetValue)
                {
                    result.DateTimeOffset = dateTimeOffsetValue;
                }
                else
                {
                    result.ChatInfoLastMessageAtMember1 = new global::BrivoNor.Sdk.Models.ChatInfo_last_message_atMember1();
                }
                return result;
            }
            /// <summary>
            /// The deserialization information for the current model
            /// </summary>
            /// <returns>IDictionary<string, Action<IParseNode>></returns>
            public virtual IDictionary<string, Action<IParseNode>> GetFieldDeserializers()
            {
                if(ChatInfoLastMessageAtMember1 != null)
                    return ParseNodeHelper.MergeDeserializersForIntersectionWrapper(ChatInfoLastMessageAtMember1);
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
                if(DateTimeOffset != null)
                    writer.WriteDateTimeOffsetValue(null, DateTimeOffset.Value);
                else {
                    writer.WriteObjectValue<global::BrivoNor.Sdk.Models.ChatInfo_last_message_atMember1>(null, ChatInfoLastMessageAtMember1);
                }
            }
        }
        [GeneratedCode("Kiota", "1.0.0")]
        public class ChatInfo_level : IComposedTypeWrapper, IParsable {
            /// <summary>Composed type representation for type <see cref="global::BrivoNor.Sdk.Models.ChatInfo_levelMember1"/></summary>
            public global::BrivoNor.Sdk.Models.ChatInfo_levelMember1 ChatInfoLevelMember1 { get; set; }
            /// <summary>Composed type representation for type <see cref="int"/></summary>
            public int? Integer { get; set; }
            /// <summary>
            /// Creates a new instance of the appropriate class based on discriminator value
            /// </summary>
            /// <returns>A <see cref="global::BrivoNor.Sdk.Models.ChatInfo.ChatInfo_level"/></returns>
            /// <param name="parseNode">The parse node to use to read the discriminator value and create the object</param>
            public static global::BrivoNor.Sdk.Models.ChatInfo.ChatInfo_level CreateFromDiscriminatorValue(IParseNode parseNode) {
                _ = parseNode ?? throw new ArgumentNullException(nameof(parseNode));
                var result = new global::BrivoNor.Sdk.Models.ChatInfo.ChatInfo_level();
                if (parseNode.GetIntValue() is int intValue)
                {
                    result.Integer = intValue;
                }
                else
                {
                    result.ChatInfoLevelMember1 = new global::BrivoNor.Sdk.Models.ChatInfo_levelMember1();
                }
                return result;
            }
            /// <summary>
            /// The deserialization information for the current model
            /// </summary>
            /// <returns>IDictionary<string, Action<IParseNode>></returns>
            public virtual IDictionary<string, Action<IParseNode>> GetFieldDeserializers()
            {
                if(ChatInfoLevelMember1 != null)
                    return ParseNodeHelper.MergeDeserializersForIntersectionWrapper(ChatInfoLevelMember1);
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
                if(Integer != null)
                    writer.WriteIntValue(null, Integer.Value);
                else {
                    writer.WriteObjectValue<global::BrivoNor.Sdk.Models.ChatInfo_levelMember1>(null, ChatInfoLevelMember1);
                }
            }
        }
        [GeneratedCode("Kiota", "1.0.0")]
        public class ChatInfo_title : IComposedTypeWrapper, IParsable {
            /// <summary>Composed type representation for type <see cref="global::BrivoNor.Sdk.Models.ChatInfo_titleMember1"/></summary>
            public global::BrivoNor.Sdk.Models.ChatInfo_titleMember1 ChatInfoTitleMember1 { get; set; }
            /// <summary>Composed type representation for type <see cref="string"/></summary>
            public string String { get; set; }
            /// <summary>
            /// Creates a new instance of the appropriate class based on discriminator value
            /// </summary>
            /// <returns>A <see cref="global::BrivoNor.Sdk.Models.ChatInfo.ChatInfo_title"/></returns>
            /// <param name="parseNode">The parse node to use to read the discriminator value and create the object</param>
            public static global::BrivoNor.Sdk.Models.ChatInfo.ChatInfo_title CreateFromDiscriminatorValue(IParseNode parseNode) {
                _ = parseNode ?? throw new ArgumentNullException(nameof(parseNode));
                var result = new global::BrivoNor.Sdk.Models.ChatInfo.ChatInfo_title();
                if (parseNode.GetStringValue() is string stringValue)
                {
                    result.String = stringValue;
                }
                else
                {
                    result.ChatInfoTitleMember1 = new global::BrivoNor.Sdk.Models.ChatInfo_titleMember1();
                }
                return result;
            }
            /// <summary>
            /// The deserialization information for the current model
            /// </summary>
            /// <returns>IDictionary<string, Action<IParseNode>></returns>
            public virtual IDictionary<string, Action<IParseNode>> GetFieldDeserializers()
            {
                if(ChatInfoTitleMember1 != null)
                    return ParseNodeHelper.MergeDeserializersForIntersectionWrapper(ChatInfoTitleMember1);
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
                if(String != null)
                    writer.WriteStringValue(null, String);
                else {
                    writer.WriteObjectValue<global::BrivoNor.Sdk.Models.ChatInfo_titleMember1>(null, ChatInfoTitleMember1);
                }
            }
        }
    }
}
