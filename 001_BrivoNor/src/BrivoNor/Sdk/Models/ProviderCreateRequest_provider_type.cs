/*
 * Kiota model enum for the provider type in a create request; EnumMember maps Azure and Google to
 * the lowercase names used in serialization.
 */
using System.Runtime.Serialization;
using Microsoft.Kiota.Abstractions.Serialization;
#nullable enable
#pragma warning disable CS1591
namespace BrivoNor.Sdk.Models
{
    [global::System.CodeDom.Compiler.GeneratedCode("Kiota", "1.0.0")]
    #pragma warning disable CS1591
    public enum ProviderCreateRequest_provider_type
    {
        [EnumMember(Value = "azure")]
        Azure,
        [EnumMember(Value = "google")]
        Google,
    }
}
