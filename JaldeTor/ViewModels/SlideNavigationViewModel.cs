/*
 * Exposes commands for a page used before sign-in: push contact and information pages modally on
 * the page passed in, open legal pages through the base view model's browser helper while tracking
 * analytics events, and pop the current modal.
 */
using JaldeTor.Views;
using Xamarin.Forms;
using Microsoft.AppCenter.Analytics;

namespace JaldeTor.ViewModels
{
    public class SlideNavigationViewModel : BaseViewModel
    {
        readonly Page _page;

        public SlideNavigationViewModel(Page page)
        {
            _page = page;
        }

        /// <summary>
        /// The property is expression-bodied, so each read builds a new Command. Navigation is sent
        /// to the main thread because it changes the UI.
        /// </summary>
        public Command ContactUsButtonClickCommand =>
            new Command(() =>
            Device.BeginInvokeOnMainThread(async () =>
            {
                Analytics.TrackEvent(AppConstants.ContactUsFromLoginPage);
                await _page.Navigation.PushModalAsync(new ContactUsPage());
            }));

        public Command LearnAboutButtonClickCommand =>
            new Command(() =>
            Device.BeginInvokeOnMainThread(async () =>
            {
                await _page.Navigation.PushModalAsync(new LearnAboutSolrolixPage());
            }));

        public Command PrivacyPolicyButtonClickCommand => new Command(async () =>
        {
            Analytics.TrackEvent("PrivacyPolicyUnauthenticated");
            await OpenBrowserWithAlertAsync("https://www.memberplan.example/legal/privacy-policy?utm_source=mobileapp&utm_medium=unauthenticated");
        });

        public Command TermsOfUseCommand => new Command(async () =>
        {
            Analytics.TrackEvent("TermsOfUseUnauthenticated");
           await OpenBrowserWithAlertAsync("https://www.memberplan.example/legal/terms-of-use");
        });

        /// <summary>
        /// Pops the top modal page from the given page's navigation stack.
        /// </summary>
        public Command DismissButtonClickCommand =>
            new Command(() =>
            Device.BeginInvokeOnMainThread(async () => await _page.Navigation.PopModalAsync()));
    }
}
