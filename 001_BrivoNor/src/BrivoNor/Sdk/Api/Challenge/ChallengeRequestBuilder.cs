using Microsoft.Kiota.Abstractions;
using BrivoNor.Sdk.Api.Challenge.Set_active;
using System.Collections.Generic;
namespace BrivoNor.Sdk.Api.Challenge
{
    /// <summary>
    /// Builds and executes requests for operations under \api\challenge
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Kiota", "1.0.0")]
    #pragma warning disable CS1591
    public partial class ChallengeRequestBuilder : BaseRequestBuilder
    #pragma warning restore CS1591
    {
        /// <summary>The set_active property</summary>
        public global::BrivoNor.Sdk.Api.Challenge.Set_active.Set_activeRequestBuilder Set_active
        {
            get => new global::BrivoNor.Sdk.Api.Challenge.Set_active.Set_activeRequestBuilder(PathParameters, RequestAdapter);
        }
        /// <summary>
        /// Instantiates a new <see cref="global::BrivoNor.Sdk.Api.Challenge.ChallengeRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="pathParameters">Path parameters for the request</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public ChallengeRequestBuilder(Dictionary<string, object> pathParameters, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api/challenge", pathParameters)
        {
        }
    }
}
