/*
 * Authentication request body: username and password, plus a nested context object holding the
 * device token and a nested options object.
 */
using Newtonsoft.Json;
namespace JaldeTor.Models {
	public class AuthnRequestBody {

		[JsonProperty("context")]
		public AuthnDeviceToken Context { get; set; }

		[JsonProperty("password")]
		public string Password { get; set; }

		[JsonProperty("username")]
		public string UserName { get; set; }

        [JsonProperty("options")]
        public AuthnOptions Options { get; set; }
    }
}
