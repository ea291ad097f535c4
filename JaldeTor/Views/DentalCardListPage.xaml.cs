/*
 * Lists dental ID cards through a view model that the page also keeps in a field, and on each
 * appearance extends the session, logs an analytics event and fetches cards only when none are
 * held yet.
 */
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Linq.Expressions;
using Microsoft.AppCenter.Analytics;

namespace JaldeTor.Views
{
    /// <summary>
    /// My dental page.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DentalCardListPage : BasePage
    {
        /// <summary>
        /// Kept so OnAppearing can inspect and load the card list without casting BindingContext.
        /// </summary>
        private ViewModels.DentalCardListViewModel _dentalCardListViewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:JaldeTor.Views.DentalCardListPage"/> class.
        /// </summary>
        public DentalCardListPage()
        {
            InitializeComponent();

            AutomationId = GetType().Name;

            BindingContext = _dentalCardListViewModel = new ViewModels.DentalCardListViewModel(page: this);


        }

        /// <summary>
        /// Ons the appearing.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            App.ExtendSession();
            Analytics.TrackEvent(GetType().Name);
            // A null list and an empty list both trigger a fetch, so cards from an earlier
            // appearance are reused.
            if (_dentalCardListViewModel.DentalCardsList == null || _dentalCardListViewModel.DentalCardsList.Count == 0)
            {
                // The load is started but not awaited, so the page shows at once and cards fill in
                // later.
                _dentalCardListViewModel.ExecuteGetIdCards().ConfigureAwait(false);
            }
        }
    }
}
