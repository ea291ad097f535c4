/*
 * Shows one claim: the constructor binds a view model built from this page and the claim, and
 * every appearance logs an analytics event and calls GetClaimDetail.
 */
using Microsoft.AppCenter.Analytics;
using JaldeTor.Models;
using JaldeTor.ViewModels;
using Xamarin.Forms.Xaml;

namespace JaldeTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimDetailPage : BasePage
    {
        private readonly ClaimDetailViewModel _viewModel;

        public ClaimDetailPage(Claim claim)
        {
            InitializeComponent();

            BindingContext = _viewModel = new ClaimDetailViewModel(this, claim);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The event name is the runtime class name, so a subclass reports its own name.
            Analytics.TrackEvent(GetType().Name);
            _viewModel.GetClaimDetail();
        }
    }
}
