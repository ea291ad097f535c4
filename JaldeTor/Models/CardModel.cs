/*
 * CardRs holds a card's Front and Back as strings, and CardDTO binds BaseDto to it.
 */
namespace JaldeTor.Models
{
    public class CardRs
    {
        public string Front { get; set; }

        public string Back { get; set; }
    }

    public class CardDTO : BaseDto<CardRs> { }
}
