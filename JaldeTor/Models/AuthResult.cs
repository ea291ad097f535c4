/*
 * Token response fields bound to snake_case JSON keys such as access_token; AuthSuccess and
 * ErrorMessage have no attribute, so Newtonsoft matches them by property name.
 */
using Newtonsoft.Json;

namespace JaldeTor.Models
{
	public class AuthResult
	{
		[JsonProperty("token_type")]
		public string TokenType { get; set; }

		[JsonProperty("expires_in")]
		public int ExpiresIn { get; set; }

		[JsonProperty("access_token")]
		public string AccessToken { get; set; }

		[JsonProperty("scope")]
		public string Scope { get; set; }

		[JsonProperty("id_token")]
		public string IdToken { get; set; }

		public bool AuthSuccess { get; set; }

		public string ErrorMessage { get; set; }
	}
}
