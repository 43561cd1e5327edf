using Microsoft.Kiota.Abstractions.Extensions;
using Microsoft.Kiota.Abstractions.Serialization;
using System;
using System.Collections.Generic;
namespace BrivoNor.Sdk.Models {
    [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
    public class ProviderCreateRequest : IAdditionalDataHolder, IParsable 
    {
        /// <summary>Additional Properties that are not described in our API documentation. This is where we will find anything that the SDK was not able to map to a known property.</summary>
        public IDictionary<string, object> AdditionalData { get; set; }
        /// <summary>The api_key property</summary>
        public string? ApiKey { get; set; }
        /// <summary>The api_version property</summary>
        public ProviderCreateRequest_api_version? ApiVersion { get; set; }
        /// <summary>The available_models property</summary>
        public List<string>? AvailableModels { get; set; }
        /// <summary>The default_model property</summary>
        public string? DefaultModel { get; set; }
        /// <summary>The endpoint property</summary>
        public ProviderCreateRequest_endpoint? Endpoint { get; set; }
        /// <summary>The name property</summary>
        public string? Name { get; set; }
        /// <summary>The priority property</summary>
        public int? Priority { get; set; }
        /// <summary>The provider_type property</summary>
        public ProviderCreateRequest_provider_type? ProviderType { get; set; }
        /// <summary>
        /// Instantiates a new <see cref="global::BrivoNor.Sdk.Models.ProviderCreateRequest"/> and sets the default values.
        /// </summary>
        public ProviderCreateRequest()
        {
            // Both dictionaries start empty rather than null, so GetFieldDeserializers callers and
            // WriteAdditionalData can rely on a non-null collection for a freshly built request.
            AdditionalData = new Dictionary<string, object>();
            // Priority starts at 0 rather than null, so a request built in code always writes a
            // priority field unless the caller sets it back to null.
            Priority = 0;
        }
        /// <summary>
        /// Creates a new instance of the appropriate class based on discriminator value
        /// </summary>
        /// <param name="parseNode">The parse node to use to read the discriminator value and create the object</param>
        public static global::BrivoNor.Sdk.Models.ProviderCreateRequest CreateFromDiscriminatorValue(IParseNode parseNode)
        {
            // The parse node is only checked, never read, because this model has no subtypes to
            // pick between, so every payload becomes a plain ProviderCreateRequest.
            _ = parseNode ?? throw new ArgumentNullException(nameof(parseNode));
            return new global::BrivoNor.Sdk.Models.ProviderCreateRequest();
        }
        /// <summary>
        /// The deserialization information for the current model
        /// </summary>
        public virtual IDictionary<string, Action<IParseNode>> GetFieldDeserializers()
        {
            // A new dictionary is built on each call, and each lambda writes into this instance,
            // so the map must come from the object being filled. Keys are the JSON names in
            // snake_case; renaming one breaks the match with the payload.
            return new Dictionary<string, Action<IParseNode>>
            {
                {"api_key", n => { ApiKey = n.GetStringValue(); } },
                {"api_version", n => { ApiVersion = n.GetObjectValue<global::BrivoNor.Sdk.Models.ProviderCreateRequest.ProviderCreateRequest_api_version>(global::BrivoNor.Sdk.Models.ProviderCreateRequest.ProviderCreateRequest_api_version.CreateFromDiscriminatorValue); } },
                {"available_models", n => { AvailableModels = n.GetCollectionOfPrimitiveValues<string>()?.AsList(); } },
                {"default_model", n => { DefaultModel = n.GetStringValue(); } },
                {"endpoint", n => { Endpoint = n.GetObjectValue<global::BrivoNor.Sdk.Models.ProviderCreateRequest.ProviderCreateRequest_endpoint>(global::BrivoNor.Sdk.Models.ProviderCreateRequest.ProviderCreateRequest_endpoint.CreateFromDiscriminatorValue); } },
                {"name", n => { Name = n.GetStringValue(); } },
                {"priority", n => { Priority = n.GetIntValue(); } },
                {"provider_type", n => { ProviderType = n.GetEnumValue<ProviderCreateRequest_provider_type>(); } },
            };
        }
        /// <summary>
        /// Serializes information the current object
        /// </summary>
        /// <param name="writer">Serialization writer to use to serialize this model</param>
        public virtual void Serialize(ISerializationWriter writer)
        {
            _ = writer ?? throw new ArgumentNullException(nameof(writer));
            // The key is written under api_key on every serialize, so anything that logs this
            // request body also logs the key.
            writer.WriteStringValue("api_key", ApiKey);
            writer.WriteObjectValue<global::BrivoNor.Sdk.Models.ProviderCreateRequest.ProviderCreateRequest_api_version>("api_version", ApiVersion);
            writer.WriteCollectionOfPrimitiveValues<string>("available_models", AvailableModels);
            writer.WriteStringValue("default_model", DefaultModel);
            writer.WriteObjectValue<global::BrivoNor.Sdk.Models.ProviderCreateRequest.ProviderCreateRequest_endpoint>("endpoint", Endpoint);
            writer.WriteStringValue("name", Name);
            // Priority defaults to 0, so this writes 0 even when the caller never set it, and the
            // server cannot tell that apart from an explicit 0.
            writer.WriteIntValue("priority", Priority);
            writer.WriteEnumValue<ProviderCreateRequest_provider_type>("provider_type", ProviderType);
            // Additional data is written last, after the known fields, so any entry whose key
            // repeats a known name is emitted as a second property with that name.
            writer.WriteAdditionalData(AdditionalData);
        }
        /// <summary>
        /// Composed type wrapper for classes <see cref="global::BrivoNor.Sdk.Models.ProviderCreateRequest_api_versionMember1"/>, <see cref="string"/>
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
        public class ProviderCreateRequest_api_version : IComposedTypeWrapper, IParsable 
        {
            /// <summary>Composed type representation for type <see cref="global::BrivoNor.Sdk.Models.ProviderCreateRequest_api_versionMember1"/></summary>
            public global::BrivoNor.Sdk.Models.ProviderCreateRequest_api_versionMember1? ProviderCreateRequestApiVersionMember1 { get; set; }
            /// <summary>Composed type representation for type <see cref="string"/></summary>
            public string? String { get; set; }
            /// <summary>
            /// Creates a new instance of the appropriate class based on discriminator value
            /// </summary>
            /// <param name="parseNode">The parse node to use to read the discriminator value and create the object</param>
            public static global::BrivoNor.Sdk.Models.ProviderCreateRequest.ProviderCreateRequest_api_version CreateFromDiscriminatorValue(IParseNode parseNode)
            {
                _ = parseNode ?? throw new ArgumentNullException(nameof(parseNode));
                var result = new global::BrivoNor.Sdk.Models.ProviderCreateRequest.ProviderCreateRequest_api_version();
                // The string check runs first, so a JSON string always wins. Any other value falls
                // through to Member1, which is created empty because it has no known fields of its
                // own.
                if(parseNode.GetStringValue() is string strProviderCreateRequestApiVersion)
                    result.String = strProviderCreateRequestApiVersion;
                else result.ProviderCreateRequestApiVersionMember1 = new global::BrivoNor.Sdk.Models.ProviderCreateRequest_api_versionMember1();
                return result;
            }
            /// <summary>
            /// The deserialization information for the current model
            /// </summary>
            public virtual IDictionary<string, Action<IParseNode>> GetFieldDeserializers()
            {
                // Deserializers come only from Member1. When the value was a string, the map is
                // empty and no field of the payload is read.
                if(ProviderCreateRequestApiVersionMember1 != null) return global::Microsoft.Kiota.Abstractions.Serialization.ParseNodeHelper.MergeDeserializersForIntersectionWrapper(ProviderCreateRequestApiVersionMember1);
                else return new Dictionary<string, Action<IParseNode>>();
            }
            /// <summary>
            /// Serializes information the current object
            /// </summary>
            /// <param name="writer">Serialization writer to use to serialize this model</param>
            public virtual void Serialize(ISerializationWriter writer)
            {
                _ = writer ?? throw new ArgumentNullException(nameof(writer));
                // String takes precedence over Member1 when both are set. With a null name, the
                // value is written in place of the api_version property itself and not as a nested
                // key.
                if(String != null)
                    writer.WriteStringValue(null, String);
                else writer.WriteObjectValue<global::BrivoNor.Sdk.Models.ProviderCreateRequest_api_versionMember1>(null, ProviderCreateRequestApiVersionMember1);
            }
        }
        /// <summary>
        /// Composed type wrapper for classes <see cref="global::BrivoNor.Sdk.Models.ProviderCreateRequest_endpointMember1"/>, <see cref="string"/>
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
        public class ProviderCreateRequest_endpoint : IComposedTypeWrapper, IParsable 
        {
            /// <summary>Composed type representation for type <see cref="global::BrivoNor.Sdk.Models.ProviderCreateRequest_endpointMember1"/></summary>
            public global::BrivoNor.Sdk.Models.ProviderCreateRequest_endpointMember1? ProviderCreateRequestEndpointMember1 { get; set; }
            /// <summary>Composed type representation for type <see cref="string"/></summary>
            public string? String { get; set; }
            /// <summary>
            /// Creates a new instance of the appropriate class based on discriminator value
            /// </summary>
            /// <param name="parseNode">The parse node to use to read the discriminator value and create the object</param>
            public static global::BrivoNor.Sdk.Models.ProviderCreateRequest.ProviderCreateRequest_endpoint CreateFromDiscriminatorValue(IParseNode parseNode)
            {
                // The same string-first rule as api_version applies here: a JSON string fills
                // String, and anything else yields an empty Member1.
                _ = parseNode ?? throw new ArgumentNullException(nameof(parseNode));
                var result = new global::BrivoNor.Sdk.Models.ProviderCreateRequest.ProviderCreateRequest_endpoint();
                if(parseNode.GetStringValue() is string strProviderCreateRequestEndpoint)
                    result.String = strProviderCreateRequestEndpoint;
                else result.ProviderCreateRequestEndpointMember1 = new global::BrivoNor.Sdk.Models.ProviderCreateRequest_endpointMember1();
                return result;
            }
            /// <summary>
            /// The deserialization information for the current model
            /// </summary>
            public virtual IDictionary<string, Action<IParseNode>> GetFieldDeserializers()
            {
                // Only Member1 supplies field deserializers, so a string endpoint adds no fields
                // while the object is parsed.
                if(ProviderCreateRequestEndpointMember1 != null) return global::Microsoft.Kiota.Abstractions.Serialization.ParseNodeHelper.MergeDeserializersForIntersectionWrapper(ProviderCreateRequestEndpointMember1);
                else return new Dictionary<string, Action<IParseNode>>();
            }
            /// <summary>
            /// Serializes information the current object
            /// </summary>
            /// <param name="writer">Serialization writer to use to serialize this model</param>
            public virtual void Serialize(ISerializationWriter writer)
            {
                _ = writer ?? throw new ArgumentNullException(nameof(writer));
                // The wrapper has no property name of its own, so it writes with a null key and
                // the output sits directly under the endpoint property. If neither member is set,
                // null is passed to WriteObjectValue.
                if(String != null)
                    writer.WriteStringValue(null, String);
                else writer.WriteObjectValue<global::BrivoNor.Sdk.Models.ProviderCreateRequest_endpointMember1>(null, ProviderCreateRequestEndpointMember1);
            }
        }
    }
    /// <summary>
    /// This is the object form of api_version. It has no declared fields, so every property it
    /// carries lands in AdditionalData.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
    public class ProviderCreateRequest_api_versionMember1 : IAdditionalDataHolder, IParsable 
    {
        /// <summary>Additional Properties that are not described in our API documentation. This is where we will find anything that the SDK was not able to map to a known property.</summary>
        public IDictionary<string, object> AdditionalData { get; set; }
        /// <summary>
        /// Instantiates a new <see cref="global::BrivoNor.Sdk.Models.ProviderCreateRequest_api_versionMember1"/> and sets the default values.
        /// </summary>
        public ProviderCreateRequest_api_versionMember1()
        {
            AdditionalData = new Dictionary<string, object>();
        }
        /// <summary>
        /// Creates a new instance of the appropriate class based on discriminator value
        /// </summary>
        /// <param name="parseNode">The parse node to use to read the discriminator value and create the object</param>
        public static global::BrivoNor.Sdk.Models.ProviderCreateRequest_api_versionMember1 CreateFromDiscriminatorValue(IParseNode parseNode)
        {
            _ = parseNode ?? throw new ArgumentNullException(nameof(parseNode));
            return new global::BrivoNor.Sdk.Models.ProviderCreateRequest_api_versionMember1();
        }
        /// <summary>
        /// The deserialization information for the current model
        /// </summary>
        public virtual IDictionary<string, Action<IParseNode>> GetFieldDeserializers()
        {
            // The map is empty because all content is kept in AdditionalData.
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
            // Only the additional data is written, so the object round-trips just what was
            // captured there.
            writer.WriteAdditionalData(AdditionalData);
        }
    }
    /// <summary>
    /// This is the object form of endpoint. Like the api_version member, it holds every property in
    /// AdditionalData.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
    public class ProviderCreateRequest_endpointMember1 : IAdditionalDataHolder, IParsable 
    {
        /// <summary>Additional Properties that are not described in our API documentation. This is where we will find anything that the SDK was not able to map to a known property.</summary>
        public IDictionary<string, object> AdditionalData { get; set; }
        /// <summary>
        /// Instantiates a new <see cref="global::BrivoNor.Sdk.Models.ProviderCreateRequest_endpointMember1"/> and sets the default values.
        /// </summary>
        public ProviderCreateRequest_endpointMember1()
        {
            AdditionalData = new Dictionary<string, object>();
        }
        /// <summary>
        /// Creates a new instance of the appropriate class based on discriminator value
        /// </summary>
        /// <param name="parseNode">The parse node to use to read the discriminator value and create the object</param>
        public static global::BrivoNor.Sdk.Models.ProviderCreateRequest_endpointMember1 CreateFromDiscriminatorValue(IParseNode parseNode)
        {
            _ = parseNode ?? throw new ArgumentNullException(nameof(parseNode));
            return new global::BrivoNor.Sdk.Models.ProviderCreateRequest_endpointMember1();
        }
        /// <summary>
        /// The deserialization information for the current model
        /// </summary>
        public virtual IDictionary<string, Action<IParseNode>> GetFieldDeserializers()
        {
            // No declared fields exist, so nothing is mapped here.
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
}
