#nullable enable
using System;
using System.Collections.Generic;

namespace BrivoNor.Sdk.Models {
    /// <summary>
    /// Aggregates for a report period. The totals are taken as sent: for example, input 1200 and
    /// output 300 are read without checking that total equals 1500, and the code never checks
    /// TotalTokens against InputTokens plus OutputTokens.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
    public class ConsumptionTotals : global::Microsoft.Kiota.Abstractions.Serialization.IParsable, global::Microsoft.Kiota.Abstractions.Serialization.IAdditionalDataHolder
    {
        /// <summary>Stores additional data not described in the OpenAPI description found when deserializing. Can be used for serialization as well.</summary>
        public IDictionary<string, object> AdditionalData { get; set; }
        /// <summary>Total input tokens consumed.</summary>
        public int? InputTokens { get; set; }
        /// <summary>Total output tokens consumed.</summary>
        public int? OutputTokens { get; set; }
        /// <summary>Total number of requests.</summary>
        public int? Requests { get; set; }
        /// <summary>Total cost in USD (input + output).</summary>
        public double? TotalCostUsd { get; set; }
        /// <summary>Total tokens consumed (input + output).</summary>
        public int? TotalTokens { get; set; }
        /// <summary>
        /// Instantiates a new <see cref="global::BrivoNor.Sdk.Models.ConsumptionTotals"/> and sets the default values.
        /// </summary>
        public ConsumptionTotals()
        {
            // Ensures unknown keys in the totals object have somewhere to go.
            AdditionalData = new Dictionary<string, object>();
        }
        /// <summary>
        /// Creates a new instance of the appropriate class based on discriminator value
        /// </summary>
        /// <param name="parseNode">The parse node to use to read the discriminator value and create the object</param>
        /// <returns>A <see cref="global::BrivoNor.Sdk.Models.ConsumptionTotals"/></returns>
        public static global::BrivoNor.Sdk.Models.ConsumptionTotals CreateFromDiscriminatorValue(global::Microsoft.Kiota.Abstractions.Serialization.IParseNode parseNode)
        {
            // The node is only null-checked, since this type has no subtypes.
            _ = parseNode ?? throw new global::System.ArgumentNullException(nameof(parseNode));
            return new global::BrivoNor.Sdk.Models.ConsumptionTotals();
        }
        /// <summary>
        /// The deserialization information for the current model
        /// </summary>
        /// <returns>A IDictionary&lt;string, Action&lt;IParseNode&gt;&gt;</returns>
        public virtual IDictionary<string, Action<global::Microsoft.Kiota.Abstractions.Serialization.IParseNode>> GetFieldDeserializers()
        {
            // Integer counts are read with GetIntValue, so each must fit in a 32-bit int.
            return new Dictionary<string, Action<global::Microsoft.Kiota.Abstractions.Serialization.IParseNode>>
            {
                {"input_tokens", n => { InputTokens = n.GetIntValue(); } },
                {"output_tokens", n => { OutputTokens = n.GetIntValue(); } },
                {"requests", n => { Requests = n.GetIntValue(); } },
                {"total_cost_usd", n => { TotalCostUsd = n.GetDoubleValue(); } },
                {"total_tokens", n => { TotalTokens = n.GetIntValue(); } },
            };
        }
        /// <summary>
        /// Serializes information the current object
        /// </summary>
        /// <param name="writer">Serialization writer to use to serialize this model</param>
        public virtual void Serialize(global::Microsoft.Kiota.Abstractions.Serialization.ISerializationWriter writer)
        {
            // Fields are written as stored, nulls included, followed by any extra keys.
            _ = writer ?? throw new global::System.ArgumentNullException(nameof(writer));
            writer.WriteIntValue("input_tokens", InputTokens);
            writer.WriteIntValue("output_tokens", OutputTokens);
            writer.WriteIntValue("requests", Requests);
            writer.WriteDoubleValue("total_cost_usd", TotalCostUsd);
            writer.WriteIntValue("total_tokens", TotalTokens);
            writer.WriteAdditionalData(AdditionalData);
        }
    }
}
