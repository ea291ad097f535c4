using JaldeTor.ViewModels;
using Microsoft.AppCenter.Analytics;
using Xamarin.Forms;

namespace JaldeTor {
    public partial class CardListPage : ContentPage {
        private readonly CardListViewViewModel _cardListViewViewModel;
        public CardListPage(string planId = "") {
            InitializeComponent();
            BindingContext = _cardListViewViewModel = new CardListViewViewModel(this, planId);
        }
        protected override void OnAppearing() {
            base.OnAppearing();
            App.ExtendSession();
            Analytics.TrackEvent(GetType().Name);
            _cardListViewViewModel.ExecuteGetIdCards().ConfigureAwait(false);
        }
    }
}
