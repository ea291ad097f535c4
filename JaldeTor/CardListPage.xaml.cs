/*
 * Page that, whenever it appears, extends the app session, logs an analytics event named after its
 * class and starts its view model's ID card load.
 */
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
            // The task is not awaited, so the page appears before loading ends.
            _cardListViewViewModel.ExecuteGetIdCards().ConfigureAwait(false);
        }
    }
}
