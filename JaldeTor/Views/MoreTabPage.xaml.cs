/*
 * Page code-behind that loads its compiled XAML, binds a new MoreTabViewModel, and logs an App
 * Center event each time the page appears.
 */
using JaldeTor.ViewModels;
using Naxam.Controls.Forms;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JaldeTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MoreTabPage : BasePage
    {
        public MoreTabPage()
        {
            InitializeComponent();
            AutomationId = GetType().Name;
            BindingContext = new MoreTabViewModel();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The event name is the runtime type name, so a subclass reports under its own name.
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent(GetType().Name);
        }
    }
}
