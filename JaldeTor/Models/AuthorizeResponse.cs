/*
 * Holds an authorization code with an HTTP status and error text.
 */
using System.Net;
using Newtonsoft.Json;

namespace JaldeTor.Models
{
	public class AuthorizeResponse
	{
		public string AuthCode { get; set; }

		public HttpStatusCode StatusCode { get; set; }

		public string ErrorMessage { get; set; }
	}
}
