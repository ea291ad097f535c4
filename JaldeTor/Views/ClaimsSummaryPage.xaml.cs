/*
 * Binds a ClaimsSummaryViewModel to the page, loads claims through it on the first appearance, and
 * calls App.ExtendSession each time the claims view scrolls. Every appearance is also logged to
 * App Center Analytics under the page's type name.
 */
using JaldeTor.ViewModels;
using System;
using Microsoft.AppCenter.Analytics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JaldeTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimsSummaryPage : BasePage
    {
        /// <summary>
        /// Cleared only after GetClaims completes, so if it throws, loading is tried again on the
        /// next appearance.
        /// </summary>
        private bool _needInitialClaimsLoad;
        private readonly ClaimsSummaryViewModel _viewModel;

        public ClaimsSummaryPage()
        {
            _needInitialClaimsLoad = true;
            BindingContext = _viewModel = new ClaimsSummaryViewModel(this);
            InitializeComponent();
            InitializeLayout();
            Title = "Claims Summary";
            ClaimsScrollView.Scrolled += ClaimsScrollView_Scrolled;
        }

        private void ClaimsScrollView_Scrolled(object sender, ScrolledEventArgs e)
        {
            App.ExtendSession();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            Analytics.TrackEvent(GetType().Name);

            if (_needInitialClaimsLoad)
            {
                await _viewModel.GetClaims();
                _needInitialClaimsLoad = false;
            }
        }
    }
}
