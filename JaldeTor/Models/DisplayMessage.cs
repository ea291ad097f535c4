/*
 * A title and message pair with no behavior; both are null until set.
 */
namespace JaldeTor.Models
{
    public class DisplayMessage
    {
        public string MessageTitle { get; set; }

        public string Message { get; set; }
    }
}
