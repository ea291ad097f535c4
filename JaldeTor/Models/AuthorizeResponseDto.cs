/*
 * Wraps AuthorizeResponse in BaseDto's payload, error list and response fields.
 */
namespace JaldeTor.Models
{
	public class AuthorizeResponseDto : BaseDto<AuthorizeResponse> { }
}
