/*
 * Shows the profile page, bound to a view model that is given the page itself; each time the page
 * appears it awaits the view model's biometric check before logging an analytics event named after
 * the page, and the switch handler saves the toggle state.
 */
using Microsoft.AppCenter.Analytics;
using JaldeTor.Helpers;
using JaldeTor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JaldeTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfilePage : BasePage
    {
        private readonly ProfileViewModel _viewModel;

        public ProfilePage()
        {
            InitializeComponent();
            // Gives UI tests a stable identifier equal to the class name, "ProfilePage".
            AutomationId = GetType().Name;
            BindingContext = _viewModel = new ProfileViewModel(this);
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            await _viewModel.CheckBiometricConfigurationAsync();
            Analytics.TrackEvent(GetType().Name);
        }

        private void OnSwitchToggled(object sender, ToggledEventArgs e)
        {
            // Writes the new switch value on every toggle.
            ApplicationPropertiesUtils.WriteProperty(AppConstants.IsTouchId, e.Value);
        }
    }
}
