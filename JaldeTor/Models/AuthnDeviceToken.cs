/*
 * Carries one device token serialized under the camelCase key deviceToken.
 */
using Newtonsoft.Json;

namespace JaldeTor.Models {
	public class AuthnDeviceToken {
		[JsonProperty("deviceToken")]
		public string DeviceToken { get; set; }
	}
}
