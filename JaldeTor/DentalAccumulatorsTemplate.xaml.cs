/*
 * Code-behind for a Xamarin.Forms content view whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JaldeTor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DentalAccumulatorsTemplate : ContentView
    {
        public DentalAccumulatorsTemplate()
        {
            // Builds the controls declared in the paired XAML before anything touches them.
            InitializeComponent();
        }
    }
}
