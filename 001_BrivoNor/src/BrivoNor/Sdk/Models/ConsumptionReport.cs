#nullable enable
using Microsoft.Kiota.Abstractions.Extensions;
using System;
using System.Collections.Generic;

namespace BrivoNor.Sdk.Models {
    /// <summary>
    /// Full report for one period: individual records, totals, and groupings by model, source and
    /// time bucket. RecordCount is read from the payload and is never checked against
    /// Records.Count.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
    public class ConsumptionReport : global::Microsoft.Kiota.Abstractions.Serialization.IParsable, global::Microsoft.Kiota.Abstractions.Serialization.IAdditionalDataHolder
    {
        /// <summary>Stores additional data not described in the OpenAPI description found when deserializing. Can be used for serialization as well.</summary>
        public IDictionary<string, object> AdditionalData { get; set; }
        /// <summary>Time-bucketed consumption within the period.</summary>
        public List<global::BrivoNor.Sdk.Models.ConsumptionBucket>? ByBucket { get; set; }
        /// <summary>Consumption grouped by model name within the period.</summary>
        public List<global::BrivoNor.Sdk.Models.ConsumptionGroup>? ByModel { get; set; }
        /// <summary>Consumption grouped by request source within the period.</summary>
        public List<global::BrivoNor.Sdk.Models.ConsumptionGroup>? BySource { get; set; }
        /// <summary>End of the reported period.</summary>
        public global::BrivoNor.Sdk.Models.ConsumptionReport.ConsumptionReport_end? End { get; set; }
        /// <summary>Aggregation granularity.</summary>
        public string? Granularity { get; set; }
        /// <summary>The reporting period.</summary>
        public string? Period { get; set; }
        /// <summary>Number of consumption records.</summary>
        public int? RecordCount { get; set; }
        /// <summary>Individual consumption records.</summary>
        public List<global::BrivoNor.Sdk.Models.ConsumptionRecord>? Records { get; set; }
        /// <summary>Start of the reported period.</summary>
        public global::BrivoNor.Sdk.Models.ConsumptionReport.ConsumptionReport_start? Start { get; set; }
        /// <summary>Aggregate consumption totals across the reported period.</summary>
        public global::BrivoNor.Sdk.Models.ConsumptionTotals? Totals { get; set; }
        /// <summary>
        /// Instantiates a new <see cref="global::BrivoNor.Sdk.Models.ConsumptionReport"/> and sets the default values.
        /// </summary>
        public ConsumptionReport()
        {
            // Gives the parser somewhere to keep top-level keys this model does not declare.
            AdditionalData = new Dictionary<string, object>();
        }
        /// <summary>
        /// Creates a new instance of the appropriate class based on discriminator value
        /// </summary>
        /// <param name="parseNode">The parse node to use to read the discriminator value and create the object</param>
        /// <returns>A <see cref="global::BrivoNor.Sdk.Models.ConsumptionReport"/></returns>
        public static global::BrivoNor.Sdk.Models.ConsumptionReport CreateFromDiscriminatorValue(global::Microsoft.Kiota.Abstractions.Serialization.IParseNode parseNode)
        {
            // Fresh instance each call. The node is only null-checked.
            _ = parseNode ?? throw new global::System.ArgumentNullException(nameof(parseNode));
            return new global::BrivoNor.Sdk.Models.ConsumptionReport();
        }
        /// <summary>
        /// The deserialization information for the current model
        /// </summary>
        /// <returns>A IDictionary&lt;string, Action&lt;IParseNode&gt;&gt;</returns>
        public virtual IDictionary<string, Action<global::Microsoft.Kiota.Abstractions.Serialization.IParseNode>> GetFieldDeserializers()
        {
            // Each collection stays null when its key is absent. An empty array on the wire
            // produces an empty list, so null and empty mean different things to callers.
            return new Dictionary<string, Action<global::Microsoft.Kiota.Abstractions.Serialization.IParseNode>>
            {
                {"by_bucket", n => { ByBucket = n.GetCollectionOfObjectValues<global::BrivoNor.Sdk.Models.ConsumptionBucket>(global::BrivoNor.Sdk.Models.ConsumptionBucket.CreateFromDiscriminatorValue)?.AsList(); } },
                {"by_model", n => { ByModel = n.GetCollectionOfObjectValues<global::BrivoNor.Sdk.Models.ConsumptionGroup>(global::BrivoNor.Sdk.Models.ConsumptionGroup.CreateFromDiscriminatorValue)?.AsList(); } },
                {"by_source", n => { BySource = n.GetCollectionOfObjectValues<global::BrivoNor.Sdk.Models.ConsumptionGroup>(global::BrivoNor.Sdk.Models.ConsumptionGroup.CreateFromDiscriminatorValue)?.AsList(); } },
                {"end", n => { End = n.GetObjectValue<global::BrivoNor.Sdk.Models.ConsumptionReport.ConsumptionReport_end>(global::BrivoNor.Sdk.Models.ConsumptionReport.ConsumptionReport_end.CreateFromDiscriminatorValue); } },
                {"granularity", n => { Granularity = n.GetStringValue(); } },
                {"period", n => { Period = n.GetStringValue(); } },
                {"record_count", n => { RecordCount = n.GetIntValue(); } },
                {"records", n => { Records = n.GetCollectionOfObjectValues<global::BrivoNor.Sdk.Models.ConsumptionRecord>(global::BrivoNor.Sdk.Models.ConsumptionRecord.CreateFromDiscriminatorValue)?.AsList(); } },
                {"start", n => { Start = n.GetObjectValue<global::BrivoNor.Sdk.Models.ConsumptionReport.ConsumptionReport_start>(global::BrivoNor.Sdk.Models.ConsumptionReport.ConsumptionReport_start.CreateFromDiscriminatorValue); } },
                {"totals", n => { Totals = n.GetObjectValue<global::BrivoNor.Sdk.Models.ConsumptionTotals>(global::BrivoNor.Sdk.Models.ConsumptionTotals.CreateFromDiscriminatorValue); } },
            };
        }
        /// <summary>
        /// Serializes information the current object
        /// </summary>
        /// <param name="writer">Serialization writer to use to serialize this model</param>
        public virtual void Serialize(global::Microsoft.Kiota.Abstractions.Serialization.ISerializationWriter writer)
        {
            _ = writer ?? throw new global::System.ArgumentNullException(nameof(writer));
            // ByModel and BySource share the ConsumptionGroup type and differ only by key, so
            // swapping the two keys would go undetected.
            writer.WriteCollectionOfObjectValues<global::BrivoNor.Sdk.Models.ConsumptionBucket>("by_bucket", ByBucket);
            writer.WriteCollectionOfObjectValues<global::BrivoNor.Sdk.Models.ConsumptionGroup>("by_model", ByModel);
            writer.WriteCollectionOfObjectValues<global::BrivoNor.Sdk.Models.ConsumptionGroup>("by_source", BySource);
            // Start and End are wrapper objects, not bare dates. Read the DateTimeOffset property,
            // and only fall back to the Member1 form when it is null.
            writer.WriteObjectValue<global::BrivoNor.Sdk.Models.ConsumptionReport.ConsumptionReport_end>("end", End);
            writer.WriteStringValue("granularity", Granularity);
            writer.WriteStringValue("period", Period);
            writer.WriteIntValue("record_count", RecordCount);
            writer.WriteCollectionOfObjectValues<global::BrivoNor.Sdk.Models.ConsumptionRecord>("records", Records);
            writer.WriteObjectValue<global::BrivoNor.Sdk.Models.ConsumptionReport.ConsumptionReport_start>("start", Start);
            writer.WriteObjectValue<global::BrivoNor.Sdk.Models.ConsumptionTotals>("totals", Totals);
            writer.WriteAdditionalData(AdditionalData);
        }
        /// <summary>
        /// Composed type wrapper for classes ConsumptionReport_endMember1, DateTimeOffset
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
        public class ConsumptionReport_end : global::Microsoft.Kiota.Abstractions.Serialization.IComposedTypeWrapper, global::Microsoft.Kiota.Abstractions.Serialization.IParsable
        {
            /// <summary>Composed type representation for type global::BrivoNor.Sdk.Models.ConsumptionReport_endMember1</summary>
            public global::BrivoNor.Sdk.Models.ConsumptionReport_endMember1? ConsumptionReportEndMember1 { get; set; }
            /// <summary>Composed type representation for type global::System.DateTimeOffset?</summary>
            public DateTimeOffset? DateTimeOffset { get; set; }
            /// <summary>
            /// Creates a new instance of the appropriate class based on discriminator value
            /// </summary>
            /// <param name="parseNode">The parse node to use to read the discriminator value and create the object</param>
            public static global::BrivoNor.Sdk.Models.ConsumptionReport.ConsumptionReport_end CreateFromDiscriminatorValue(global::Microsoft.Kiota.Abstractions.Serialization.IParseNode parseNode)
            {
                // A value that parses as a date fills DateTimeOffset. Any other value leaves an
                // empty EndMember1, so exactly one of the two is set after a parse.
                _ = parseNode ?? throw new global::System.ArgumentNullException(nameof(parseNode));
                var result = new global::BrivoNor.Sdk.Models.ConsumptionReport.ConsumptionReport_end();
                var mappingValue = parseNode.GetDateTimeOffsetValue();
                if(mappingValue is not null)
                {
                    result.DateTimeOffset = mappingValue.Value;
                }
                else
                {
                    result.ConsumptionReportEndMember1 = new global::BrivoNor.Sdk.Models.ConsumptionReport_endMember1();
                }
                
                return result;
            }
            /// <summary>
            /// The deserialization information for the current model
            /// </summary>
            /// <returns>A IDictionary&lt;string, Action&lt;IParseNode&gt;&gt;</returns>
            public virtual IDictionary<string, Action<global::Microsoft.Kiota.Abstractions.Serialization.IParseNode>> GetFieldDeserializers()
            {
                // Member1 is checked first here, while Serialize checks the date first. Both
                // orders give the same result only while just one of the two is set.
                if(ConsumptionReportEndMember1 is not null)
                {
                    return global::Microsoft.Kiota.Abstractions.Serialization.ParseNodeHelper.MergeDeserializersForIntersectionWrapper(ConsumptionReportEndMember1);
                }
                else if(DateTimeOffset is not null)
                {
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
                // A set date wins on write. When both are null, a null Member1 reaches the writer.
                if(DateTimeOffset != null)
                {
                    writer.WriteDateTimeOffsetValue(null, DateTimeOffset);
                }
                else
                {
                    writer.WriteObjectValue<global::BrivoNor.Sdk.Models.ConsumptionReport_endMember1>(null, ConsumptionReportEndMember1);
                }
                
            }
            /// <summary>
            /// Instantiates a new <see cref="global::BrivoNor.Sdk.Models.ConsumptionReport.ConsumptionReport_end"/> and sets the default values.
            /// </summary>
            public ConsumptionReport_end()
            {
            }
        }
        /// <summary>
        /// Composed type wrapper for classes ConsumptionReport_startMember1, DateTimeOffset
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
        public class ConsumptionReport_start : global::Microsoft.Kiota.Abstractions.Serialization.IComposedTypeWrapper, global::Microsoft.Kiota.Abstractions.Serialization.IParsable
        {
            /// <summary>Composed type representation for type global::BrivoNor.Sdk.Models.ConsumptionReport_startMember1</summary>
            public global::BrivoNor.Sdk.Models.ConsumptionReport_startMember1? ConsumptionReportStartMember1 { get; set; }
            /// <summary>Composed type representation for type global::System.DateTimeOffset?</summary>
            public DateTimeOffset? DateTimeOffset { get; set; }
            /// <summary>
            /// Creates a new instance of the appropriate class based on discriminator value
            /// </summary>
            /// <param name="parseNode">The parse node to use to read the discriminator value and create the object</param>
            public static global::BrivoNor.Sdk.Models.ConsumptionReport.ConsumptionReport_start CreateFromDiscriminatorValue(global::Microsoft.Kiota.Abstractions.Serialization.IParseNode parseNode)
            {
                // Same rule as for End: a readable date goes into DateTimeOffset, and anything
                // else becomes an empty StartMember1.
                _ = parseNode ?? throw new global::System.ArgumentNullException(nameof(parseNode));
                var result = new global::BrivoNor.Sdk.Models.ConsumptionReport.ConsumptionReport_start();
                var mappingValue = parseNode.GetDateTimeOffsetValue();
                if(mappingValue is not null)
                {
                    result.DateTimeOffset = mappingValue.Value;
                }
                else
                {
                    result.ConsumptionReportStartMember1 = new global::BrivoNor.Sdk.Models.ConsumptionReport_startMember1();
                }
                
                return result;
            }
            /// <summary>
            /// The deserialization information for the current model
            /// </summary>
            /// <returns>A IDictionary&lt;string, Action&lt;IParseNode&gt;&gt;</returns>
            public virtual IDictionary<string, Action<global::Microsoft.Kiota.Abstractions.Serialization.IParseNode>> GetFieldDeserializers()
            {
                // When the period start came as an object, its keys are read into the Member1
                // instance.
                if(ConsumptionReportStartMember1 is not null)
                {
                    return global::Microsoft.Kiota.Abstractions.Serialization.ParseNodeHelper.MergeDeserializersForIntersectionWrapper(ConsumptionReportStartMember1);
                }
                else if(DateTimeOffset is not null)
                {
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
                // The date form is written whenever it is set, whatever Member1 holds.
                if(DateTimeOffset != null)
                {
                    writer.WriteDateTimeOffsetValue(null, DateTimeOffset);
                }
                else
                {
                    writer.WriteObjectValue<global::BrivoNor.Sdk.Models.ConsumptionReport_startMember1>(null, ConsumptionReportStartMember1);
                }
                
            }
            /// <summary>
            /// Instantiates a new <see cref="global::BrivoNor.Sdk.Models.ConsumptionReport.ConsumptionReport_start"/> and sets the default values.
            /// </summary>
            public ConsumptionReport_start()
            {
            }
        }
    }
}
