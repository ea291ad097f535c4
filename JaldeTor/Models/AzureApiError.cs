/*
 * Error pairing a status code, held as a string, with a message.
 */
namespace JaldeTor.Models
{
	public class AzureApiError
	{
		public string StatusCode { get; set; }

		public string Message { get; set; }
	}
}
