/*
 * Subclasses the Xamarin.Forms Label with no added members, only a base constructor.
 */
namespace JaldeTor.Controls
{
    public class LabelJustify: Xamarin.Forms.Label
    {
        public LabelJustify() : base()
        {

        }
    }
}
