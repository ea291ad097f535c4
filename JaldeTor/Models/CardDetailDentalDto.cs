/*
 * Binds BaseDto's payload, error and response fields to DentalPayload.
 */
namespace JaldeTor.Models {
	public class CardDetailDentalDto : BaseDto<DentalPayload> { }
}
