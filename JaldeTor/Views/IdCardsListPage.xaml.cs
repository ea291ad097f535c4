/*
 * Shows medical and dental ID card tabs chosen from App.DashboardRs, and keeps the chosen tab
 * index in App.SelectedPage so the page reopens on it.
 */
using Microsoft.AppCenter.Analytics;
using Naxam.Controls.Forms;
using Syncfusion.SfPdfViewer.XForms;
using System.Linq;
using Xamarin.Forms.Xaml;

namespace JaldeTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IdCardsListPage
    {
        public IdCardsListPage()
        {
            InitializeComponent();
            AutomationId = GetType().Name;

            // With no member information both tabs are added, so the page is not left empty.
            if (App.DashboardRs.MedicalPlan != null || App.DashboardRs.MemberInformation==null)
            {
                Children.Add(new MedicalIdCardPage { Title = "MEDICAL" });
            }

            if ((App.DashboardRs.DentalPlans != null && App.DashboardRs.DentalPlans.Any()) || App.DashboardRs.MemberInformation == null)
            {
                Children.Add(new DentalCardPage { Title = "DENTAL" });
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            App.ExtendSession();
            Analytics.TrackEvent(GetType().Name);

            // Guards Children[0], which would throw when no tab was added.
            if (Children.Any())
            {
                // The stored tab is picked when this page has it, the first tab otherwise.
                CurrentPage = Children.ElementAtOrDefault(App.SelectedPage) ?? Children[0];
            }
        }


        protected override void OnCurrentPageChanged()
        {
            base.OnCurrentPageChanged();
            // IndexOf gives -1 for a page outside Children, which ElementAtOrDefault turns into
            // null, so the first tab is used.
            App.SelectedPage = Children.IndexOf(CurrentPage);
        }
    }
}
