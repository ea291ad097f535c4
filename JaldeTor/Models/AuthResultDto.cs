/*
 * Wraps AuthResult in BaseDto's payload, error list and response fields.
 */
namespace JaldeTor.Models
{
	public class AuthResultDto : BaseDto<AuthResult> { }
}
