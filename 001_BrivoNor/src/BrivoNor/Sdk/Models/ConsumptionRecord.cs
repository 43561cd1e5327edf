#nullable enable
using System;
using System.Collections.Generic;

namespace BrivoNor.Sdk.Models {
    /// <summary>
    /// One row of a consumption report, one request's token counts, prices, costs and latency.
    /// Every field is nullable, so a property the payload leaves out stays null rather than zero,
    /// and callers must tell "absent" from "0" themselves.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
    public class ConsumptionRecord : global::Microsoft.Kiota.Abstractions.Serialization.IParsable, global::Microsoft.Kiota.Abstractions.Serialization.IAdditionalDataHolder
    {
        /// <summary>Stores additional data not described in the OpenAPI description found when deserializing. Can be used for serialization as well.</summary>
        public IDictionary<string, object> AdditionalData { get; set; }
        /// <summary>Source request ID from the upstream AI response (assigned by the AI service).</summary>
        public string? ChatId { get; set; }
        /// <summary>Total input cost in USD.</summary>
        public double? InputCostUsd { get; set; }
        /// <summary>Number of input tokens consumed.</summary>
        public int? InputTokens { get; set; }
        /// <summary>The AI model that served this request.</summary>
        public string? Model { get; set; }
        /// <summary>Total output cost in USD.</summary>
        public double? OutputCostUsd { get; set; }
        /// <summary>Number of output tokens consumed.</summary>
        public int? OutputTokens { get; set; }
        /// <summary>Input price per 1M tokens (USD).</summary>
        public double? PricePer1mInput { get; set; }
        /// <summary>Output price per 1M tokens (USD).</summary>
        public double? PricePer1mOutput { get; set; }
        /// <summary>Unique correlation ID assigned by BrivoNor for this request.</summary>
        public string? RequestId { get; set; }
        /// <summary>Time the upstream AI service took to respond (milliseconds).</summary>
        public int? ResponseLatencyMs { get; set; }
        /// <summary>The consumption source: "user" for paying-user requests, "backend" for BrivoNor operational/platform calls.</summary>
        public global::BrivoNor.Sdk.Models.ConsumptionRecord.ConsumptionRecord_source? Source { get; set; }
        /// <summary>When the request was completed.</summary>
        public DateTimeOffset? Timestamp { get; set; }
        /// <summary>Total cost in USD (input + output).</summary>
        public double? TotalCostUsd { get; set; }
        /// <summary>Total tokens consumed (input + output).</summary>
        public int? TotalTokens { get; set; }
        /// <summary>The user ID who initiated the request.</summary>
        public string? UserId { get; set; }
        /// <summary>
        /// Instantiates a new <see cref="global::BrivoNor.Sdk.Models.ConsumptionRecord"/> and sets the default values.
        /// </summary>
        public ConsumptionRecord()
        {
            // Starts empty so that a parse which meets unknown keys has a dictionary to add them
            // to, and so that Serialize can write it back without a null check.
            AdditionalData = new Dictionary<string, object>();
        }
        /// <summary>
        /// Creates a new instance of the appropriate class based on discriminator value
        /// </summary>
        /// <param name="parseNode">The parse node to use to read the discriminator value and create the object</param>
        /// <returns>A <see cref="global::BrivoNor.Sdk.Models.ConsumptionRecord"/></returns>
        public static global::BrivoNor.Sdk.Models.ConsumptionRecord CreateFromDiscriminatorValue(global::Microsoft.Kiota.Abstractions.Serialization.IParseNode parseNode)
        {
            // The node is never read because this type has no subtypes to pick between. The null
            // check still fails fast, as every factory in these models does.
            _ = parseNode ?? throw new global::System.ArgumentNullException(nameof(parseNode));
            return new global::BrivoNor.Sdk.Models.ConsumptionRecord();
        }
        /// <summary>
        /// The deserialization information for the current model
        /// </summary>
        /// <returns>A IDictionary&lt;string, Action&lt;IParseNode&gt;&gt;</returns>
        public virtual IDictionary<string, Action<global::Microsoft.Kiota.Abstractions.Serialization.IParseNode>> GetFieldDeserializers()
        {
            // A new dictionary on each call, so every lambda captures this instance. Keys must
            // match the wire names exactly, because a key not listed here lands in AdditionalData
            // instead of a property.
            return new Dictionary<string, Action<global::Microsoft.Kiota.Abstractions.Serialization.IParseNode>>
            {
                {"chat_id", n => { ChatId = n.GetStringValue(); } },
                {"input_cost_usd", n => { InputCostUsd = n.GetDoubleValue(); } },
                {"input_tokens", n => { InputTokens = n.GetIntValue(); } },
                {"model", n => { Model = n.GetStringValue(); } },
                {"output_cost_usd", n => { OutputCostUsd = n.GetDoubleValue(); } },
                {"output_tokens", n => { OutputTokens = n.GetIntValue(); } },
                {"price_per_1m_input", n => { PricePer1mInput = n.GetDoubleValue(); } },
                {"price_per_1m_output", n => { PricePer1mOutput = n.GetDoubleValue(); } },
                {"request_id", n => { RequestId = n.GetStringValue(); } },
                {"response_latency_ms", n => { ResponseLatencyMs = n.GetIntValue(); } },
                {"source", n => { Source = n.GetObjectValue<global::BrivoNor.Sdk.Models.ConsumptionRecord.ConsumptionRecord_source>(global::BrivoNor.Sdk.Models.ConsumptionRecord.ConsumptionRecord_source.CreateFromDiscriminatorValue); } },
                {"timestamp", n => { Timestamp = n.GetDateTimeOffsetValue(); } },
                {"total_cost_usd", n => { TotalCostUsd = n.GetDoubleValue(); } },
                {"total_tokens", n => { TotalTokens = n.GetIntValue(); } },
                {"user_id", n => { UserId = n.GetStringValue(); } },
            };
        }
        /// <summary>
        /// Serializes information the current object
        /// </summary>
        /// <param name="writer">Serialization writer to use to serialize this model</param>
        public virtual void Serialize(global::Microsoft.Kiota.Abstractions.Serialization.ISerializationWriter writer)
        {
            // Nulls are passed straight to the writer, so whether an unset field is left out or
            // written depends on the writer. TotalTokens and TotalCostUsd are written as stored
            // and are never recomputed from the input and output parts here.
            _ = writer ?? throw new global::System.ArgumentNullException(nameof(writer));
            writer.WriteStringValue("chat_id", ChatId);
            writer.WriteDoubleValue("input_cost_usd", InputCostUsd);
            writer.WriteIntValue("input_tokens", InputTokens);
            writer.WriteStringValue("model", Model);
            writer.WriteDoubleValue("output_cost_usd", OutputCostUsd);
            writer.WriteIntValue("output_tokens", OutputTokens);
            writer.WriteDoubleValue("price_per_1m_input", PricePer1mInput);
            writer.WriteDoubleValue("price_per_1m_output", PricePer1mOutput);
            writer.WriteStringValue("request_id", RequestId);
            writer.WriteIntValue("response_latency_ms", ResponseLatencyMs);
            writer.WriteObjectValue<global::BrivoNor.Sdk.Models.ConsumptionRecord.ConsumptionRecord_source>("source", Source);
            writer.WriteDateTimeOffsetValue("timestamp", Timestamp);
            writer.WriteDoubleValue("total_cost_usd", TotalCostUsd);
            writer.WriteIntValue("total_tokens", TotalTokens);
            writer.WriteStringValue("user_id", UserId);
            // Written last so that unrecognised fields captured on read go back out next to the
            // known ones.
            writer.WriteAdditionalData(AdditionalData);
        }
        /// <summary>
        /// Composed type wrapper for classes ConsumptionRecord_sourceMember1, string
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
        public class ConsumptionRecord_source : global::Microsoft.Kiota.Abstractions.Serialization.IComposedTypeWrapper, global::Microsoft.Kiota.Abstractions.Serialization.IParsable
        {
            /// <summary>Composed type representation for type global::BrivoNor.Sdk.Models.ConsumptionRecord_sourceMember1</summary>
            public global::BrivoNor.Sdk.Models.ConsumptionRecord_sourceMember1? ConsumptionRecordSourceMember1 { get; set; }
            /// <summary>Composed type representation for type string</summary>
            public string? String { get; set; }
            /// <summary>
            /// Creates a new instance of the appropriate class based on discriminator value
            /// </summary>
            /// <param name="parseNode">The parse node to use to read the discriminator value and create the object</param>
            public static global::BrivoNor.Sdk.Models.ConsumptionRecord.ConsumptionRecord_source CreateFromDiscriminatorValue(global::Microsoft.Kiota.Abstractions.Serialization.IParseNode parseNode)
            {
                // A string on the wire fills String. Anything else, an object or an absent value,
                // yields an empty Member1, so exactly one of the two properties is set after a
                // parse.
                _ = parseNode ?? throw new global::System.ArgumentNullException(nameof(parseNode));
                var result = new global::BrivoNor.Sdk.Models.ConsumptionRecord.ConsumptionRecord_source();
                var mappingValue = parseNode.GetStringValue();
                // An object node gives no string value and so falls through to Member1. Its own
                // fields are then read through GetFieldDeserializers below.
                if(mappingValue is not null)
                {
                    result.String = mappingValue;
                }
                else
                {
                    result.ConsumptionRecordSourceMember1 = new global::BrivoNor.Sdk.Models.ConsumptionRecord_sourceMember1();
                }
                
                return result;
            }
            /// <summary>
            /// The deserialization information for the current model
            /// </summary>
            /// <returns>A IDictionary&lt;string, Action&lt;IParseNode&gt;&gt;</returns>
            public virtual IDictionary<string, Action<global::Microsoft.Kiota.Abstractions.Serialization.IParseNode>> GetFieldDeserializers()
            {
                // Member1 is checked before String, which is the reverse of Serialize. That is
                // harmless only while the factory sets just one of them.
                if(ConsumptionRecordSourceMember1 is not null)
                {
                    return global::Microsoft.Kiota.Abstractions.Serialization.ParseNodeHelper.MergeDeserializersForIntersectionWrapper(ConsumptionRecordSourceMember1);
                }
                else if(String is not null)
                {
                    // A plain string has no fields to read, so the map stays empty.
                    return new global::System.Collections.Generic.Dictionary<string, global::System.Action<global::Microsoft.Kiota.Abstractions.Serialization.IParseNode>>();
                }
                else
                    return new global::System.Collections.Generic.Dictionary<string, global::System.Action<global::Microsoft.Kiota.Abstractions.Serialization.IParseNode>>();
            }
            /// <summary>
            /// Serializes information the current object
            /// </summary>
            /// <param name="writer">Serialization writer to use to serialize this model</param>
            public virtual void Serialize(global::Microsoft.Kiota.Abstractions.Serialization.ISerializationWriter writer)
            {
                _ = writer ?? throw new global::System.ArgumentNullException(nameof(writer));
                // If both properties are null, this branch hands a null Member1 to the writer with
                // no key. What gets written then depends on the writer.
                if(String != null)
                {
                    writer.WriteStringValue(null, String);
                }
                else
                {
                    writer.WriteObjectValue<global::BrivoNor.Sdk.Models.ConsumptionRecord_sourceMember1>(null, ConsumptionRecordSourceMember1);
                }
                
            }
            /// <summary>
            /// Instantiates a new <see cref="global::BrivoNor.Sdk.Models.ConsumptionRecord.ConsumptionRecord_source"/> and sets the default values.
            /// </summary>
            public ConsumptionRecord_source()
            {
            }
        }
    }
}
