using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using JaldeTor.ViewModels;
using JaldeTor.Models;
using JaldeTor.Utilities;

namespace JaldeTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfilePage : BasePage
    {
        public ProfilePage()
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);
        }

        public void OnSwitchToggled(object sender, ToggledEventArgs e)
        {
            // Toggles are ignored while the binding context is null or not a ProfileViewModel.
            if (BindingContext is ProfileViewModel profileViewModel)
            {
                // The switch's IsToggled is also bound to this property, so this copies the same
                // value again.
                profileViewModel.IsTouchToggled = e.Value;
            }
        }
    }
}
