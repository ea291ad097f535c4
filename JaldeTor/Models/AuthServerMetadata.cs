/*
 * Reads server endpoint URLs (authorization, token, end session, revocation) from snake_case JSON
 * keys; JsonIgnore keeps Status out of JSON, so it only gets a value from code.
 */
using System.Net;
using Newtonsoft.Json;

namespace JaldeTor.Models
{
	public class AuthServerMetadata
	{
        [JsonProperty("authorization_endpoint")]
        public string AuthorizationEndpoint { get; set; }

		[JsonProperty("token_endpoint")]
		public string TokenEndpoint { get; set; }

        [JsonProperty("end_session_endpoint")]
        public string LogoutEndpoint { get; set; }

        [JsonProperty("revocation_endpoint")]
        public string RevokeEndpoint { get; set; }

        [JsonIgnore]
        public HttpStatusCode Status { get; set; }

        public string ErrorMessage { get; set; }
    }
}
