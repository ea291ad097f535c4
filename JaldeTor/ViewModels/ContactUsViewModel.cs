/*
 * Backs the contact page with three commands: close the modal page, hand off to a platform service
 * for calling, and open the contact web form. The email command picks its analytics event and the
 * tracking tag in the web address by whether the app has stored a logged-in flag.
 */
using JaldeTor.Helpers;
using JaldeTor.Interfaces;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Microsoft.AppCenter.Analytics;

namespace JaldeTor.ViewModels
{
    public class ContactUsViewModel : BaseViewModel
    {
        public Command ClosePageCommand
        {
            get
            {
                return new Command(
                    () =>
                    {
                        // Pops the modal on the main thread, because the command may be invoked
                        // from another thread and navigation must happen on the UI thread.
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await Xamarin.Forms.Application.Current.MainPage.Navigation.PopModalAsync();
                        });
                    }
                );
            }
        }

        public Command CallUsCommand
        {
            get
            {
                return new Command(
                   () =>
                   {
                       // Resolves the platform's IOpenSettings implementation through
                       // DependencyService and calls OpenSettings on it.
                       var dialPadOpener = DependencyService.Get<IOpenSettings>();
                       dialPadOpener.OpenSettings();
                   }
                );
            }
        }

        public Command EmailUs
        {
            get
            {
                return new Command(
                    async () =>
                    {
                        // Counts as authenticated only when the property exists and reads true; a
                        // missing property takes the unauthenticated branch.
                        if (ApplicationPropertiesUtils.IsPropertyExist(AppConstants.IsLoggedIn) && ApplicationPropertiesUtils.ReadProperty<bool>(AppConstants.IsLoggedIn))
                        {
                            Analytics.TrackEvent(AppConstants.EMAIL_US + "Authenticated");
                            await OpenBrowserWithAlertAsync("https://www.healthplan.example/why-us/customer-care/contact-us?utm_source=mobileapp&utm_medium=authenticated");
                        }
                        else
                        {
                            Analytics.TrackEvent(AppConstants.EMAIL_US + "Unauthenticated");
                            await OpenBrowserWithAlertAsync("https://www.healthplan.example/why-us/customer-care/contact-us?utm_source=mobileapp&utm_medium=unauthenticated");
                        }
                    }
                );
            }
        }
    }
}
