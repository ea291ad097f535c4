/*
 * Binds expiresAt, status and sessionToken from JSON; StatusCode and ErrorMessage lack attributes,
 * so Newtonsoft matches them by property name.
 */
using System;
using System.Net;
using Newtonsoft.Json;

namespace JaldeTor.Models
{
	public class AuthnResponse
	{
		[JsonProperty("expiresAt")]
		public DateTime ExpiresAt { get; set; }

		[JsonProperty("status")]
		public string Status { get; set; }

		[JsonProperty("sessionToken")]
		public string SessionToken { get; set; }

		public HttpStatusCode StatusCode { get; set; }

		public string ErrorMessage { get; set; }
	}
}
