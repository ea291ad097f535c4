/*
 * Backs an informational page with commands that open outside pages in the browser through the
 * base class's OpenBrowserWithAlertAsync, plus one that closes the page. Each open command reads
 * the stored login flag. It then logs an analytics event whose name ends in Authenticated or
 * Unauthenticated and opens the link whose utm_medium value names the same state.
 */
using System;
using Microsoft.AppCenter.Analytics;
using JaldeTor.Helpers;
using Xamarin.Forms;

namespace JaldeTor.ViewModels
{
    public class LearnAboutSolrolixViewModel : BaseViewModel
    {
        /// <summary>
        /// Each read of this property builds a new Command. The three open commands share this
        /// shape and differ only in their event names and links.
        /// </summary>
        public Command LearnMoreCommand
        {
            get =>
                new Command(async () =>
                {
                    // IsPropertyExist is checked first so the flag is read only once it has been
                    // stored. A missing flag, as on a fresh install, and a stored false both take
                    // the unauthenticated branch.
                    if (ApplicationPropertiesUtils.IsPropertyExist(AppConstants.IsLoggedIn) &&
                        ApplicationPropertiesUtils.ReadProperty<bool>(AppConstants.IsLoggedIn))
                    {
                        Analytics.TrackEvent("AboutSolrolixAuthenticated");
                        await OpenBrowserWithAlertAsync("https://www.insurer.example/why-us/our-story/about?utm_source=mobileapp&utm_medium=authenticated");

                    }
                    else
                    {
                        Analytics.TrackEvent("AboutSolrolixUnauthenticated");
                        await OpenBrowserWithAlertAsync("https://www.insurer.example/why-us/our-story/about?utm_source=mobileapp&utm_medium=unauthenticated");
                    }
                });
        }

        public Command LearnMoreMedicalCommand
        {
            get =>
                new Command(async () =>
                {
                    if (ApplicationPropertiesUtils.IsPropertyExist(AppConstants.IsLoggedIn) &&
                        ApplicationPropertiesUtils.ReadProperty<bool>(AppConstants.IsLoggedIn))
                    {
                        Analytics.TrackEvent("AboutSolrolixMedicalAuthenticated");
                        await OpenBrowserWithAlertAsync("https://www.insurer.example/plans/medical/2021/overview?utm_source=mobileapp&utm_medium=authenticated");

                    }
                    else
                    {
                        Analytics.TrackEvent("AboutSolrolixMedicalUnauthenticated");
                        await OpenBrowserWithAlertAsync("https://www.insurer.example/plans/medical/2021/overview?utm_source=mobileapp&utm_medium=unauthenticated");
                    }
                });
        }

        public Command LearnMoreDentalCommand
        {
            get =>
                new Command(async () =>
                {
                    if (ApplicationPropertiesUtils.IsPropertyExist(AppConstants.IsLoggedIn) &&
                        ApplicationPropertiesUtils.ReadProperty<bool>(AppConstants.IsLoggedIn))
                    {
                        Analytics.TrackEvent("AboutSolrolixDentalAuthenticated");
                        await OpenBrowserWithAlertAsync("https://www.dental-insurer.example/plans-and-benefits?utm_source=mobileapp&utm_medium=authenticated");

                    }
                    else
                    {
                        Analytics.TrackEvent("AboutSolrolixDentalUnauthenticated");
                        await OpenBrowserWithAlertAsync("https://www.dental-insurer.example/plans-and-benefits?utm_source=mobileapp&utm_medium=unauthenticated");
                    }
                });
        }

        /// <summary>
        /// Pops the top modal page from the application's main page. BeginInvokeOnMainThread queues
        /// the pop on the UI thread whichever thread runs the command.
        /// </summary>
        public Command ClosePageCommand
        {
            get
            {
                return new Command(() =>
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await Application.Current.MainPage.Navigation.PopModalAsync();
                    });
                });
            }
        }
    }
}
