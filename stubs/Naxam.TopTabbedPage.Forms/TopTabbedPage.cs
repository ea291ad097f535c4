// Stand-in for Naxam.TopTabbedPage.Forms: a tabbed page whose tab bar sits at the top, with the
// colour of its selected-tab indicator.
using Xamarin.Forms;

namespace Naxam.Controls.Forms
{
    public class TopTabbedPage : TabbedPage
    {
        public static readonly BindableProperty BarIndicatorColorProperty = BindableProperty.Create(
            nameof(BarIndicatorColor), typeof(Color), typeof(TopTabbedPage), Color.Default);

        public Color BarIndicatorColor
        {
            get => (Color)GetValue(BarIndicatorColorProperty);
            set => SetValue(BarIndicatorColorProperty, value);
        }
    }
}
