/*
 * Wraps AuthnResponse in BaseDto's payload, error list and response fields.
 */
namespace JaldeTor.Models {
	public class AuthnResponseDto : BaseDto<AuthnResponse> { }
}
