/*
 * Page that loads its XAML, binds a view model given the page itself, and reports each appearance
 * to App Center analytics.
 */
using Microsoft.AppCenter.Analytics;
using JaldeTor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JaldeTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SlideNavigationViewPage : BasePage
    {
        public SlideNavigationViewPage()
        {
            InitializeComponent();
            // Uses the runtime type name, so a subclass gets its own automation id.
            AutomationId = GetType().Name;
            BindingContext = new SlideNavigationViewModel(this);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            Analytics.TrackEvent(GetType().Name);
        }
    }
}
