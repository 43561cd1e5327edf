using Microsoft.Kiota.Abstractions.Extensions;
using Microsoft.Kiota.Abstractions.Serialization;
using System;
using System.Collections.Generic;
namespace BrivoNor.Sdk.Models {
    /// <summary>
    /// This is the stored provider as returned, adding provider_id, created_at and updated_at to
    /// the request fields. Unlike the request, it sets no default for Priority, so a missing
    /// priority stays null.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
    public class ProviderResponse : IAdditionalDataHolder, IParsable 
    {
        /// <summary>Additional Properties that are not described in our API documentation. This is where we will find anything that the SDK was not able to map to a known property.</summary>
        public IDictionary<string, object> AdditionalData { get; set; }
        /// <summary>The api_key property</summary>
        public string? ApiKey { get; set; }
        /// <summary>The api_version property</summary>
        public ProviderResponse_api_version? ApiVersion { get; set; }
        /// <summary>The available_models property</summary>
        public List<string>? AvailableModels { get; set; }
        /// <summary>The created_at property</summary>
        public DateTimeOffset? CreatedAt { get; set; }
        /// <summary>The default_model property</summary>
        public string? DefaultModel { get; set; }
        /// <summary>The endpoint property</summary>
        public ProviderResponse_endpoint? Endpoint { get; set; }
        /// <summary>The name property</summary>
        public string? Name { get; set; }
        /// <summary>The priority property</summary>
        public int? Priority { get; set; }
        /// <summary>The provider_id property</summary>
        public int? ProviderId { get; set; }
        /// <summary>The provider_type property</summary>
        public ProviderResponse_provider_type? ProviderType { get; set; }
        /// <summary>The updated_at property</summary>
        public DateTimeOffset? UpdatedAt { get; set; }
        /// <summary>
        /// Instantiates a new <see cref="global::BrivoNor.Sdk.Models.ProviderResponse"/> and sets the default values.
        /// </summary>
        public ProviderResponse()
        {
            // Only AdditionalData is initialized. Every other property stays null until the
            // payload supplies it.
            AdditionalData = new Dictionary<string, object>();
        }
        /// <summary>
        /// Creates a new instance of the appropriate class based on discriminator value
        /// </summary>
        /// <param name="parseNode">The parse node to use to read the discriminator value and create the object</param>
        public static global::BrivoNor.Sdk.Models.ProviderResponse CreateFromDiscriminatorValue(IParseNode parseNode)
        {
            // There is no discriminator to inspect, so the node is only null-checked.
            _ = parseNode ?? throw new ArgumentNullException(nameof(parseNode));
            return new global::BrivoNor.Sdk.Models.ProviderResponse();
        }
        /// <summary>
        /// The deserialization information for the current model
        /// </summary>
        public virtual IDictionary<string, Action<IParseNode>> GetFieldDeserializers()
        {
            // The map is rebuilt on each call and captures this instance. Keys must match the JSON
            // names exactly, and the timestamps are parsed as DateTimeOffset so the offset sent by
            // the server is kept.
            return new Dictionary<string, Action<IParseNode>>
            {
                {"api_key", n => { ApiKey = n.GetStringValue(); } },
                {"api_version", n => { ApiVersion = n.GetObjectValue<global::BrivoNor.Sdk.Models.ProviderResponse.ProviderResponse_api_version>(global::BrivoNor.Sdk.Models.ProviderResponse.ProviderResponse_api_version.CreateFromDiscriminatorValue); } },
                {"available_models", n => { AvailableModels = n.GetCollectionOfPrimitiveValues<string>()?.AsList(); } },
                {"created_at", n => { CreatedAt = n.GetDateTimeOffsetValue(); } },
                {"default_model", n => { DefaultModel = n.GetStringValue(); } },
                {"endpoint", n => { Endpoint = n.GetObjectValue<global::BrivoNor.Sdk.Models.ProviderResponse.ProviderResponse_endpoint>(global::BrivoNor.Sdk.Models.ProviderResponse.ProviderResponse_endpoint.CreateFromDiscriminatorValue); } },
                {"name", n => { Name = n.GetStringValue(); } },
                {"priority", n => { Priority = n.GetIntValue(); } },
                {"provider_id", n => { ProviderId = n.GetIntValue(); } },
                {"provider_type", n => { ProviderType = n.GetEnumValue<ProviderResponse_provider_type>(); } },
                {"updated_at", n => { UpdatedAt = n.GetDateTimeOffsetValue(); } },
            };
        }
        /// <summary>
        /// Serializes information the current object
        /// </summary>
        /// <param name="writer">Serialization writer to use to serialize this model</param>
        public virtual void Serialize(ISerializationWriter writer)
        {
            _ = writer ?? throw new ArgumentNullException(nameof(writer));
            // A response written back out includes the api key whenever it was present on the
            // response.
            writer.WriteStringValue("api_key", ApiKey);
            writer.WriteObjectValue<global::BrivoNor.Sdk.Models.ProviderResponse.ProviderResponse_api_version>("api_version", ApiVersion);
            writer.WriteCollectionOfPrimitiveValues<string>("available_models", AvailableModels);
            writer.WriteDateTimeOffsetValue("created_at", CreatedAt);
            writer.WriteStringValue("default_model", DefaultModel);
            writer.WriteObjectValue<global::BrivoNor.Sdk.Models.ProviderResponse.ProviderResponse_endpoint>("endpoint", Endpoint);
            writer.WriteStringValue("name", Name);
            // Priority and provider_id are nullable here. With no default, an unset value is
            // passed to the writer as null.
            writer.WriteIntValue("priority", Priority);
            writer.WriteIntValue("provider_id", ProviderId);
            writer.WriteEnumValue<ProviderResponse_provider_type>("provider_type", ProviderType);
            writer.WriteDateTimeOffsetValue("updated_at", UpdatedAt);
            // Unknown properties are appended after the known ones, so a response can be written
            // back out with the fields the SDK did not recognise.
            writer.WriteAdditionalData(AdditionalData);
        }
        /// <summary>
        /// Composed type wrapper for classes <see cref="global::BrivoNor.Sdk.Models.ProviderResponse_api_versionMember1"/>, <see cref="string"/>
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
        public class ProviderResponse_api_version : IComposedTypeWrapper, IParsable 
        {
            /// <summary>Composed type representation for type <see cref="global::BrivoNor.Sdk.Models.ProviderResponse_api_versionMember1"/></summary>
            public global::BrivoNor.Sdk.Models.ProviderResponse_api_versionMember1? ProviderResponseApiVersionMember1 { get; set; }
            /// <summary>Composed type representation for type <see cref="string"/></summary>
            public string? String { get; set; }
            /// <summary>
            /// Creates a new instance of the appropriate class based on discriminator value
            /// </summary>
            /// <param name="parseNode">The parse node to use to read the discriminator value and create the object</param>
            public static global::BrivoNor.Sdk.Models.ProviderResponse.ProviderResponse_api_version CreateFromDiscriminatorValue(IParseNode parseNode)
            {
                _ = parseNode ?? throw new ArgumentNullException(nameof(parseNode));
                var result = new global::BrivoNor.Sdk.Models.ProviderResponse.ProviderResponse_api_version();
                // A JSON string always fills String, and any other shape becomes an empty Member1
                // that is filled later through its AdditionalData.
                if(parseNode.GetStringValue() is string strProviderResponseApiVersion)
                    result.String = strProviderResponseApiVersion;
                else result.ProviderResponseApiVersionMember1 = new global::BrivoNor.Sdk.Models.ProviderResponse_api_versionMember1();
                return result;
            }
            /// <summary>
            /// The deserialization information for the current model
            /// </summary>
            public virtual IDictionary<string, Action<IParseNode>> GetFieldDeserializers()
            {
                // The merged deserializers come only from Member1. A string-valued api_version
                // contributes no fields.
                if(ProviderResponseApiVersionMember1 != null) return global::Microsoft.Kiota.Abstractions.Serialization.ParseNodeHelper.MergeDeserializersForIntersectionWrapper(ProviderResponseApiVersionMember1);
                else return new Dictionary<string, Action<IParseNode>>();
            }
            /// <summary>
            /// Serializes information the current object
            /// </summary>
            /// <param name="writer">Serialization writer to use to serialize this model</param>
            public virtual void Serialize(ISerializationWriter writer)
            {
                _ = writer ?? throw new ArgumentNullException(nameof(writer));
                // String wins over Member1 when both are set, and the null key writes the value in
                // place of the api_version property.
                if(String != null)
                    writer.WriteStringValue(null, String);
                else writer.WriteObjectValue<global::BrivoNor.Sdk.Models.ProviderResponse_api_versionMember1>(null, ProviderResponseApiVersionMember1);
            }
        }
        /// <summary>
        /// Composed type wrapper for classes <see cref="global::BrivoNor.Sdk.Models.ProviderResponse_endpointMember1"/>, <see cref="string"/>
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
        public class ProviderResponse_endpoint : IComposedTypeWrapper, IParsable 
        {
            /// <summary>Composed type representation for type <see cref="global::BrivoNor.Sdk.Models.ProviderResponse_endpointMember1"/></summary>
            public global::BrivoNor.Sdk.Models.ProviderResponse_endpointMember1? ProviderResponseEndpointMember1 { get; set; }
            /// <summary>Composed type representation for type <see cref="string"/></summary>
            public string? String { get; set; }
            /// <summary>
            /// Creates a new instance of the appropriate class based on discriminator value
            /// </summary>
            /// <param name="parseNode">The parse node to use to read the discriminator value and create the object</param>
            public static global::BrivoNor.Sdk.Models.ProviderResponse.ProviderResponse_endpoint CreateFromDiscriminatorValue(IParseNode parseNode)
            {
                // A string endpoint is taken as is. Otherwise an empty Member1 is created to
                // receive the object's properties.
                _ = parseNode ?? throw new ArgumentNullException(nameof(parseNode));
                var result = new global::BrivoNor.Sdk.Models.ProviderResponse.ProviderResponse_endpoint();
                if(parseNode.GetStringValue() is string strProviderResponseEndpoint)
                    result.String = strProviderResponseEndpoint;
                else result.ProviderResponseEndpointMember1 = new global::BrivoNor.Sdk.Models.ProviderResponse_endpointMember1();
                return result;
            }
            /// <summary>
            /// The deserialization information for the current model
            /// </summary>
            public virtual IDictionary<string, Action<IParseNode>> GetFieldDeserializers()
            {
                // When endpoint was a string, this returns an empty map, so no nested fields are
                // parsed.
                if(ProviderResponseEndpointMember1 != null) return global::Microsoft.Kiota.Abstractions.Serialization.ParseNodeHelper.MergeDeserializersForIntersectionWrapper(ProviderResponseEndpointMember1);
                else return new Dictionary<string, Action<IParseNode>>();
            }
            /// <summary>
            /// Serializes information the current object
            /// </summary>
            /// <param name="writer">Serialization writer to use to serialize this model</param>
            public virtual void Serialize(ISerializationWriter writer)
            {
                _ = writer ?? throw new ArgumentNullException(nameof(writer));
                // With neither member set, null is passed to WriteObjectValue for the endpoint
                // value.
                if(String != null)
                    writer.WriteStringValue(null, String);
                else writer.WriteObjectValue<global::BrivoNor.Sdk.Models.ProviderResponse_endpointMember1>(null, ProviderResponseEndpointMember1);
            }
        }
    }
    /// <summary>
    /// This is the object form of a response api_version. Having no declared fields, it keeps
    /// everything in AdditionalData.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
    public class ProviderResponse_api_versionMember1 : IAdditionalDataHolder, IParsable 
    {
        /// <summary>Additional Properties that are not described in our API documentation. This is where we will find anything that the SDK was not able to map to a known property.</summary>
        public IDictionary<string, object> AdditionalData { get; set; }
        /// <summary>
        /// Instantiates a new <see cref="global::BrivoNor.Sdk.Models.ProviderResponse_api_versionMember1"/> and sets the default values.
        /// </summary>
        public ProviderResponse_api_versionMember1()
        {
            AdditionalData = new Dictionary<string, object>();
        }
        /// <summary>
        /// Creates a new instance of the appropriate class based on discriminator value
        /// </summary>
        /// <param name="parseNode">The parse node to use to read the discriminator value and create the object</param>
        public static global::BrivoNor.Sdk.Models.ProviderResponse_api_versionMember1 CreateFromDiscriminatorValue(IParseNode parseNode)
        {
            _ = parseNode ?? throw new ArgumentNullException(nameof(parseNode));
            return new global::BrivoNor.Sdk.Models.ProviderResponse_api_versionMember1();
        }
        /// <summary>
        /// The deserialization information for the current model
        /// </summary>
        public virtual IDictionary<string, Action<IParseNode>> GetFieldDeserializers()
        {
            // The map is empty on purpose, since all content is kept in AdditionalData.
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
            _ = writer ?? throw new ArgumentNullException(nameof(writer));
            writer.WriteAdditionalData(AdditionalData);
        }
    }
    /// <summary>
    /// This is the object form of a response endpoint, stored entirely as AdditionalData.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
    public class ProviderResponse_endpointMember1 : IAdditionalDataHolder, IParsable 
    {
        /// <summary>Additional Properties that are not described in our API documentation. This is where we will find anything that the SDK was not able to map to a known property.</summary>
        public IDictionary<string, object> AdditionalData { get; set; }
        /// <summary>
        /// Instantiates a new <see cref="global::BrivoNor.Sdk.Models.ProviderResponse_endpointMember1"/> and sets the default values.
        /// </summary>
        public ProviderResponse_endpointMember1()
        {
            AdditionalData = new Dictionary<string, object>();
        }
        /// <summary>
        /// Creates a new instance of the appropriate class based on discriminator value
        /// </summary>
        /// <param name="parseNode">The parse node to use to read the discriminator value and create the object</param>
        public static global::BrivoNor.Sdk.Models.ProviderResponse_endpointMember1 CreateFromDiscriminatorValue(IParseNode parseNode)
        {
            _ = parseNode ?? throw new ArgumentNullException(nameof(parseNode));
            return new global::BrivoNor.Sdk.Models.ProviderResponse_endpointMember1();
        }
        /// <summary>
        /// The deserialization information for the current model
        /// </summary>
        public virtual IDictionary<string, Action<IParseNode>> GetFieldDeserializers()
        {
            // Nothing is declared, so no field is mapped.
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
            _ = writer ?? throw new ArgumentNullException(nameof(writer));
            // Writing only the additional data means the output is exactly the set of properties
            // that were captured.
            writer.WriteAdditionalData(AdditionalData);
        }
    }
}
