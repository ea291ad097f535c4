/*
 * Builds a top-tabbed dashboard whose medical and dental tabs depend on the shared App.DashboardRs
 * response, and remembers the chosen tab in App.SelectedPage. The constructor decides which tabs
 * exist. OnAppearing logs an analytics event, extends the session and reselects the stored tab.
 * OnCurrentPageChanged writes the new tab index back.
 */
using System;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Naxam.Controls.Forms;
using System.Linq.Expressions;
using Microsoft.AppCenter.Analytics;



namespace JaldeTor.Views
{
    /// <summary>
    /// DashboardPage.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DashboardPage : TopTabbedPage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:JaldeTor.Views.DashboardPage"/> class.
        /// </summary>
        public DashboardPage()
        {
            InitializeComponent();

            AutomationId = GetType().Name;

            BindingContext = new ViewModels.DashboardViewModel(this);

            // A null MemberInformation adds both tabs, so a response without member data shows
            // medical and dental regardless of plans.
            if (App.DashboardRs.MedicalPlan != null || App.DashboardRs.MemberInformation == null)
            {
                Children.Add(new MedicalInfoPage { Title = "MEDICAL" });
            }
            // DentalPlans must be non-null and non-empty, so an empty plan list alone hides the
            // dental tab.
            if ((App.DashboardRs.DentalPlans != null && App.DashboardRs.DentalPlans.Any()) || App.DashboardRs.MemberInformation == null)
            {
                Children.Add(new DentalInfoPage { Title = "DENTAL" });
            }


        }

        /// <summary>
        /// Ons the appearing.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            Analytics.TrackEvent(GetType().Name);


            App.ExtendSession();

            if (Children.Any())
            {
                // The stored tab is picked when this page has it, the first tab otherwise.
                CurrentPage = Children.ElementAtOrDefault(App.SelectedPage) ?? Children[0];
            }
        }

        protected override void OnCurrentPageChanged()
        {
            base.OnCurrentPageChanged();

            // IndexOf yields -1 when CurrentPage is not a child, and ElementAtOrDefault(-1) then
            // returns null, so OnAppearing falls back to the first tab.
            App.SelectedPage = Children.IndexOf(CurrentPage);
        }
    }
}
