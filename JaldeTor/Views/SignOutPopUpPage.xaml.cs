/*
 * Builds the XAML popup, binds it to a view model that is given this page, and logs an App Center
 * event each time it appears.
 */
using JaldeTor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JaldeTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SignOutPopUpPage : BasePage
    {
        public SignOutPopUpPage()
        {
            InitializeComponent();
            AutomationId = this.GetType().Name;
            this.BindingContext = new SignOutPopUpPageViewModel(this);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The event name is the class name, SignOutPopUpPage.
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent(this.GetType().Name);
        }
    }
}
