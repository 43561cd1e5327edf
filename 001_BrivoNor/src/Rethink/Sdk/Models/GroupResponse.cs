using Microsoft.Kiota.Abstractions.Serialization;
using System;
using System.Collections.Generic;
namespace Rethink.Sdk.Models
{
    /// <summary>
    /// A group belonging to the organisation with its player-supplied UUID.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Kiota", "1.0.0")]
    #pragma warning disable CS1591
    public partial class GroupResponse : IParsable
    #pragma warning restore CS1591
    {
        /// <summary>Gets or sets the id property value. The identifier the player chose for their group.</summary>
        public Guid? Id { get; set; }
        /// <summary>Gets or sets the json property value. Arbitrary JSON previously stored on the group.</summary>
        public string? Json { get; set; }
        /// <summary>Gets or sets the name property value. The human-readable name of the group.</summary>
        public string? Name { get; set; }
        /// <summary>
        /// Creates a new instance of the appropriate class based on discriminator value
        /// </summary>
        /// <returns>A <see cref="global::Rethink.Sdk.Models.GroupResponse"/></returns>
        /// <param name="parseNode">The parse node to use to read the discriminator value and create the object</param>
        public static global::Rethink.Sdk.Models.GroupResponse CreateFromDiscriminatorValue(IParseNode parseNode)
        {
            // Always a plain GroupResponse, because no discriminator field is read.
            _ = parseNode ?? throw new ArgumentNullException(nameof(parseNode));
            return new global::Rethink.Sdk.Models.GroupResponse();
        }
        /// <summary>
        /// The deserialization information for the current model
        /// </summary>
        /// <returns>A IDictionary&lt;string, Action&lt;IParseNode&gt;&gt;</returns>
        public virtual IDictionary<string, Action<IParseNode>> GetFieldDeserializers()
        {
            // The property names are PascalCase, so they must match the server's JSON exactly,
            // including case.
            return new Dictionary<string, Action<IParseNode>>
            {
                { "Id", n => { Id = n.GetGuidValue(); } },
                { "Json", n => { Json = n.GetStringValue(); } },
                { "Name", n => { Name = n.GetStringValue(); } },
            };
        }
        /// <summary>
        /// Serializes information the current object
        /// </summary>
        /// <param name="writer">Serialization writer to use to serialize this model</param>
        public virtual void Serialize(ISerializationWriter writer)
        {
            _ = writer ?? throw new ArgumentNullException(nameof(writer));
            // Serialize writes the same three names the deserializers read, so a model survives a
            // round trip.
            writer.WriteGuidValue("Id", Id);
            writer.WriteStringValue("Json", Json);
            writer.WriteStringValue("Name", Name);
        }
    }
}
