/*
 * Content page with compiled XAML that binds to its own new BaseViewModel and calls
 * App.ExtendSession whenever it appears.
 */
using JaldeTor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JaldeTor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BasePage : ContentPage
    {
        public BasePage()
        {
            InitializeComponent();
            BindingContext = new BaseViewModel();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs after the base handler, on every appearance of this page.
            App.ExtendSession();
        }
    }
}
