using Microsoft.Kiota.Abstractions;
using BrivoNor.Sdk.Api.Challenge;
using BrivoNor.Sdk.Api.Chats;
using BrivoNor.Sdk.Api.Health;
using BrivoNor.Sdk.Api.Invoke;
using BrivoNor.Sdk.Api.Levels;
using BrivoNor.Sdk.Api.ModelsRequests;
using System.Collections.Generic;
namespace BrivoNor.Sdk.Api
{
    /// <summary>
    /// Builds and executes requests for operations under \api
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Kiota", "1.0.0")]
    #pragma warning disable CS1591
    public partial class ApiRequestBuilder : BaseRequestBuilder
    #pragma warning restore CS1591
    {
        /// <summary>The challenge property</summary>
        public global::BrivoNor.Sdk.Api.Challenge.ChallengeRequestBuilder Challenge
        {
            get => new global::BrivoNor.Sdk.Api.Challenge.ChallengeRequestBuilder(PathParameters, RequestAdapter);
        }
        /// <summary>The chats property</summary>
        public global::BrivoNor.Sdk.Api.Chats.ChatsRequestBuilder Chats
        {
            get => new global::BrivoNor.Sdk.Api.Chats.ChatsRequestBuilder(PathParameters, RequestAdapter);
        }
        /// <summary>The health property</summary>
        public global::BrivoNor.Sdk.Api.Health.HealthRequestBuilder Health
        {
            get => new global::BrivoNor.Sdk.Api.Health.HealthRequestBuilder(PathParameters, RequestAdapter);
        }
        /// <summary>The invoke property</summary>
        public global::BrivoNor.Sdk.Api.Invoke.InvokeRequestBuilder Invoke
        {
            get => new global::BrivoNor.Sdk.Api.Invoke.InvokeRequestBuilder(PathParameters, RequestAdapter);
        }
        /// <summary>The levels property</summary>
        public global::BrivoNor.Sdk.Api.Levels.LevelsRequestBuilder Levels
        {
            get => new global::BrivoNor.Sdk.Api.Levels.LevelsRequestBuilder(PathParameters, RequestAdapter);
        }
        /// <summary>The models property</summary>
        public global::BrivoNor.Sdk.Api.ModelsRequests.ModelsRequestBuilder Models
        {
            get => new global::BrivoNor.Sdk.Api.ModelsRequests.ModelsRequestBuilder(PathParameters, RequestAdapter);
        }
        /// <summary>
        /// Instantiates a new <see cref="global::BrivoNor.Sdk.Api.ApiRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="pathParameters">Path parameters for the request</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public ApiRequestBuilder(Dictionary<string, object> pathParameters, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/api", pathParameters)
        {
        }
    }
}
