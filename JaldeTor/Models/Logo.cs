/*
 * Holds a single Xamarin.Forms ImageSource and nothing else.
 */
using Xamarin.Forms;

namespace JaldeTor.Models
{
    public class Logo
    {
        public ImageSource LogoImage { get; set; }
    }
}
