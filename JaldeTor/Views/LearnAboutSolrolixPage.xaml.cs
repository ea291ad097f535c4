/*
 * Builds a page bound to a new view model and, each time it appears, calls App.ExtendSession and
 * logs an App Center event named after the page's runtime type.
 */
using Microsoft.AppCenter.Analytics;
using JaldeTor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JaldeTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LearnAboutSolrolixPage : BasePage
    {
        public LearnAboutSolrolixPage()
        {
            InitializeComponent();
            // GetType gives the runtime type, so a page derived from this one would get its own
            // class name as its identifier.
            AutomationId = GetType().Name;
            BindingContext = new LearnAboutSolrolixViewModel();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            App.ExtendSession();
            Analytics.TrackEvent(GetType().Name);
        }
    }
}
