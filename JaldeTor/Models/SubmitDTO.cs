namespace JaldeTor.Models
{
    /// <summary>
    /// The answer to an ID card share: true when the server accepted it.
    /// </summary>
    public class SubmitDTO : BaseDto<bool> { }
}
