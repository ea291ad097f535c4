/*
 * Wraps AuthServerMetadata in BaseDto's payload, error list and response fields.
 */
namespace JaldeTor.Models
{
	public class AuthServerMetadataDto : BaseDto<AuthServerMetadata> { }
}
