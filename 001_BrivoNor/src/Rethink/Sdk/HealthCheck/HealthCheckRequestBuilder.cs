using Microsoft.Kiota.Abstractions;
using System.Collections.Generic;
namespace Rethink.Sdk.HealthCheck
{
    /// <summary>
    /// Builds and executes requests for operations under \health-check
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Kiota", "1.0.0")]
    public partial class HealthCheckRequestBuilder : BaseRequestBuilder
    {
        /// <summary>
        /// Instantiates a new <see cref="global::Rethink.Sdk.HealthCheck.HealthCheckRequestBuilder"/> and sets the default values.
        /// </summary>
        /// <param name="pathParameters">The raw url or the url-template parameters for the request.</param>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public HealthCheckRequestBuilder(Dictionary<string, object> pathParameters, IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}/health-check", pathParameters)
        {
        }
    }
}
