using Microsoft.Kiota.Abstractions.Serialization;
using System;
using System.Collections.Generic;
namespace Rethink.Sdk.Models
{
    /// <summary>
    /// A stored collection entry.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Kiota", "1.0.0")]
    #pragma warning disable CS1591
    public partial class LifeCollectionEntry : IParsable
    #pragma warning restore CS1591
    {
        /// <summary>Gets or sets the createdAt property value. When the entry was stored.</summary>
        public DateTimeOffset? CreatedAt { get; set; }
        /// <summary>Gets or sets the groupId property value. The group recorded with this entry.</summary>
        public Guid? GroupId { get; set; }
        /// <summary>Gets or sets the id property value. The unique identifier of the entry.</summary>
        public long? Id { get; set; }
        /// <summary>Gets or sets the json property value. The stored payload as a JSON document.</summary>
        public string? Json { get; set; }
        /// <summary>Gets or sets the sessionId property value. The session this entry belongs to.</summary>
        public Guid? SessionId { get; set; }
        /// <summary>Gets or sets the subSessionId property value. The sub-session, when the request supplied one.</summary>
        public Guid? SubSessionId { get; set; }
        /// <summary>
        /// Creates a new instance of the appropriate class based on discriminator value
        /// </summary>
        /// <returns>A <see cref="global::Rethink.Sdk.Models.LifeCollectionEntry"/></returns>
        /// <param name="parseNode">The parse node to use to read the discriminator value and create the object</param>
        public static global::Rethink.Sdk.Models.LifeCollectionEntry CreateFromDiscriminatorValue(IParseNode parseNode)
        {
            _ = parseNode ?? throw new ArgumentNullException(nameof(parseNode));
            return new global::Rethink.Sdk.Models.LifeCollectionEntry();
        }
        /// <summary>
        /// The deserialization information for the current model
        /// </summary>
        /// <returns>A IDictionary&lt;string, Action&lt;IParseNode&gt;&gt;</returns>
        public virtual IDictionary<string, Action<IParseNode>> GetFieldDeserializers()
        {
            // Each key matches a name written in Serialize, so writing and then reading an entry
            // gives back every field.
            return new Dictionary<string, Action<IParseNode>>
            {
                { "CreatedAt", n => { CreatedAt = n.GetDateTimeOffsetValue(); } },
                { "GroupId", n => { GroupId = n.GetGuidValue(); } },
                { "Id", n => { Id = n.GetLongValue(); } },
                { "Json", n => { Json = n.GetStringValue(); } },
                { "SessionId", n => { SessionId = n.GetGuidValue(); } },
                { "SubSessionId", n => { SubSessionId = n.GetGuidValue(); } },
            };
        }
        /// <summary>
        /// Serializes information the current object
        /// </summary>
        /// <param name="writer">Serialization writer to use to serialize this model</param>
        public virtual void Serialize(ISerializationWriter writer)
        {
            _ = writer ?? throw new ArgumentNullException(nameof(writer));
            // Nullable values are passed through unchanged, so a null field is written as null or
            // left out, as the writer decides.
            writer.WriteDateTimeOffsetValue("CreatedAt", CreatedAt);
            writer.WriteGuidValue("GroupId", GroupId);
            writer.WriteLongValue("Id", Id);
            writer.WriteStringValue("Json", Json);
            writer.WriteGuidValue("SessionId", SessionId);
            writer.WriteGuidValue("SubSessionId", SubSessionId);
        }
    }
}
