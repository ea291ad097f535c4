namespace JaldeTor {
    public partial class CardListPage : global::Xamarin.Forms.ContentPage {
        private readonly global::JaldeTor.ViewModels.CardListViewViewModel _cardListViewViewModel;
        public CardListPage(string planId = "") {
            InitializeComponent();
            // The view model keeps a reference to this page.
            BindingContext = _cardListViewViewModel = new global::JaldeTor.ViewModels.CardListViewViewModel(this, planId);
        }
        protected override void OnAppearing() {
            base.OnAppearing();
            global::JaldeTor.App.ExtendSession();
            global::Microsoft.AppCenter.Analytics.Analytics.TrackEvent(GetType().Name);
            // The load is not awaited, so OnAppearing returns before the cards arrive;
            // ConfigureAwait on the discarded task changes nothing here.
            _cardListViewViewModel.ExecuteGetIdCards().ConfigureAwait(false);
        }
    }
}
