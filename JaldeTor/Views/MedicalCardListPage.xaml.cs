/*
 * Binds the page to a medical-card list view model and, each time the page appears, logs an
 * analytics event and starts a card load when a side is missing.
 */
using JaldeTor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Microsoft.AppCenter.Crashes;
using Microsoft.AppCenter.Analytics;

namespace JaldeTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MedicalCardListPage : BasePage
    {

        MedicalCardsListViewModel _medicalCardsListViewModel;
        public MedicalCardListPage()
        {
            InitializeComponent();

            this.AutomationId = this.GetType().Name;

            // The same instance is kept in the field so OnAppearing can read its card and error
            // state.
            BindingContext = _medicalCardsListViewModel = new MedicalCardsListViewModel(this);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            Analytics.TrackEvent(this.GetType().Name);

            // Skips reloading after an error is flagged, so a failed load is not retried on each
            // appearance.
            if (_medicalCardsListViewModel.IsErrorOccurred == false && (_medicalCardsListViewModel.FrontCard == null || _medicalCardsListViewModel.BackCard == null))
            {
                // The task is not awaited, so OnAppearing returns before loading finishes.
                _medicalCardsListViewModel.ExecuteGetMedicalIdCards().ConfigureAwait(false);
            }
        }
    }
}
