using Microsoft.Kiota.Abstractions.Serialization;
using System;
using System.Collections.Generic;
namespace Rethink.Sdk.Models
{
    // Body of an admin update to a user's state; both fields are nullable, so either can be left
    // out.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Kiota", "1.0.0")]
    #pragma warning disable CS1591
    public partial class AdminUpdateUserStateRequest : IParsable
    #pragma warning restore CS1591
    {
        /// <summary>Gets or sets the GlobalScore property value. The GlobalScore property</summary>
        public int? GlobalScore { get; set; }
        /// <summary>Gets or sets the StudyCode property value. The StudyCode property</summary>
        public string? StudyCode { get; set; }
        /// <summary>
        /// Creates a new instance of the appropriate class based on discriminator value
        /// </summary>
        /// <returns>A <see cref="global::Rethink.Sdk.Models.AdminUpdateUserStateRequest"/></returns>
        /// <param name="parseNode">The parse node to use to read the discriminator value and create the object</param>
        public static global::Rethink.Sdk.Models.AdminUpdateUserStateRequest CreateFromDiscriminatorValue(IParseNode parseNode)
        {
            // The model has no subtypes, so the parse node is checked but not otherwise read.
            _ = parseNode ?? throw new ArgumentNullException(nameof(parseNode));
            return new global::Rethink.Sdk.Models.AdminUpdateUserStateRequest();
        }
        /// <summary>
        /// The deserialization information for the current model
        /// </summary>
        /// <returns>A IDictionary&lt;string, Action&lt;IParseNode&gt;&gt;</returns>
        public virtual IDictionary<string, Action<IParseNode>> GetFieldDeserializers()
        {
            // Keys are the JSON property names and match case exactly the names written in
            // Serialize.
            return new Dictionary<string, Action<IParseNode>>
            {
                { "GlobalScore", n => { GlobalScore = n.GetIntValue(); } },
                { "StudyCode", n => { StudyCode = n.GetStringValue(); } },
            };
        }
        /// <summary>
        /// Serializes information the current object
        /// </summary>
        /// <param name="writer">Serialization writer to use to serialize this model</param>
        public virtual void Serialize(ISerializationWriter writer)
        {
            _ = writer ?? throw new ArgumentNullException(nameof(writer));
            // A null GlobalScore is passed as null, and the writer decides whether to omit it.
            writer.WriteIntValue("GlobalScore", GlobalScore);
            writer.WriteStringValue("StudyCode", StudyCode);
        }
    }
}
