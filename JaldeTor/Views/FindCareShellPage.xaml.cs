/*
 * Page that binds to a new FindCareViewModel and, on each appearance, extends the app session and
 * logs an analytics event named after its type.
 */
using Microsoft.AppCenter.Analytics;
using JaldeTor.ViewModels;
using Xamarin.Forms;

namespace JaldeTor.Views
{
    public partial class FindCareShellPage : ContentPage
    {
        public FindCareShellPage()
        {
            InitializeComponent();
            BindingContext = new FindCareViewModel();
            // GetType() returns the runtime type, so a subclass would report its own name here.
            AutomationId = GetType().Name;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            App.ExtendSession();
            Analytics.TrackEvent(GetType().Name);
        }
    }
}
