/*
 * Acts as the root of a fluent request tree. Each navigation property builds a new request builder
 * for one top-level path and hands it this client's path parameters and request adapter, so every
 * request made through the tree goes through the same adapter. The constructor binds the URL
 * template to the {+baseurl} placeholder, which Kiota fills from the adapter's base URL, and
 * starts with an empty parameter dictionary. It then registers the serializers and parse nodes
 * that the builders rely on when they write bodies and read responses.
 */
using Microsoft.Kiota.Abstractions;
using Microsoft.Kiota.Abstractions.Serialization;
using Microsoft.Kiota.Serialization.Form;
using Microsoft.Kiota.Serialization.Json;
using Microsoft.Kiota.Serialization.Multipart;
using Microsoft.Kiota.Serialization.Text;
using Rethink.Sdk.Admin;
using Rethink.Sdk.Collections;
using Rethink.Sdk.Groups;
using Rethink.Sdk.HealthCheck;
using Rethink.Sdk.User;
using System.Collections.Generic;
namespace Rethink.Sdk
{
    /// <summary>
    /// The main entry point of the SDK, exposes the configuration and the fluent API.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Kiota", "1.0.0")]
    public partial class RethinkLifeClient : BaseRequestBuilder
    {
        /// <summary>The admin property</summary>
        public global::Rethink.Sdk.Admin.AdminRequestBuilder Admin
        {
            // A new builder is created on each read of the property, and it is given the same
            // adapter and path parameters as this client.
            get => new global::Rethink.Sdk.Admin.AdminRequestBuilder(PathParameters, RequestAdapter);
        }
        /// <summary>The collections property</summary>
        public global::Rethink.Sdk.Collections.CollectionsRequestBuilder Collections
        {
            get => new global::Rethink.Sdk.Collections.CollectionsRequestBuilder(PathParameters, RequestAdapter);
        }
        /// <summary>The groups property</summary>
        public global::Rethink.Sdk.Groups.GroupsRequestBuilder Groups
        {
            get => new global::Rethink.Sdk.Groups.GroupsRequestBuilder(PathParameters, RequestAdapter);
        }
        /// <summary>The health-check property</summary>
        public global::Rethink.Sdk.HealthCheck.HealthCheckRequestBuilder HealthCheck
        {
            get => new global::Rethink.Sdk.HealthCheck.HealthCheckRequestBuilder(PathParameters, RequestAdapter);
        }
        /// <summary>The user property</summary>
        public global::Rethink.Sdk.User.UserRequestBuilder User
        {
            // Leads to the {+baseurl}/user template, whose State property reaches the GET and POST
            // operations on /user/state.
            get => new global::Rethink.Sdk.User.UserRequestBuilder(PathParameters, RequestAdapter);
        }
        /// <summary>
        /// Instantiates a new <see cref="global::Rethink.Sdk.RethinkLifeClient"/> and sets the default values.
        /// </summary>
        /// <param name="requestAdapter">The request adapter to use to execute the requests.</param>
        public RethinkLifeClient(IRequestAdapter requestAdapter) : base(requestAdapter, "{+baseurl}", new Dictionary<string, object>())
        {
            // Writer factories are registered for JSON, text, form and multipart bodies, which is
            // what lets the user state POST write its body as application/json.
            ApiClientBuilder.RegisterDefaultSerializer<JsonSerializationWriterFactory>();
            ApiClientBuilder.RegisterDefaultSerializer<TextSerializationWriterFactory>();
            ApiClientBuilder.RegisterDefaultSerializer<FormSerializationWriterFactory>();
            ApiClientBuilder.RegisterDefaultSerializer<MultipartSerializationWriterFactory>();
            // Parse-node factories are registered only for JSON, text and form, which matches the
            // "application/json, text/plain;q=0.9" Accept header that the state requests send.
            ApiClientBuilder.RegisterDefaultDeserializer<JsonParseNodeFactory>();
            ApiClientBuilder.RegisterDefaultDeserializer<TextParseNodeFactory>();
            ApiClientBuilder.RegisterDefaultDeserializer<FormParseNodeFactory>();
        }
    }
}
