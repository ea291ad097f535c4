/*
 * Code-behind for a contact page that builds its XAML layout, attaches a view model, places voice
 * or TTY support calls through the messaging plugin's dialer, and logs analytics events.
 */
using System;
using Microsoft.AppCenter.Analytics;
using Plugin.Messaging;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JaldeTor.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ContactUsPage : BasePage
	{
		public ContactUsPage()
		{
			InitializeComponent();
			// Using the class name as the automation identifier lets UI tests locate this page.
			AutomationId = GetType().Name;
            BindingContext = new ViewModels.ContactUsViewModel();
		}
        protected void OnCallUs(object sender, System.EventArgs e)
        {
            var phoneCallTask = CrossMessaging.Current.PhoneDialer;
            // On devices that cannot place calls, the handler does nothing and logs no event.
            if (phoneCallTask.CanMakePhoneCall)
            {
                Analytics.TrackEvent(AppConstants.CallUs);
                phoneCallTask.MakePhoneCall("(800) 555-0100", "My SOLROLIX Customer Support");
            }
        }
        protected void OnCallUsTTY (object sender, System.EventArgs e)
        {
            var phoneCallTask = CrossMessaging.Current.PhoneDialer;
            if (phoneCallTask.CanMakePhoneCall)
            {
                Analytics.TrackEvent(AppConstants.CallUs_TTY);
                phoneCallTask.MakePhoneCall("(800)555-0199", "My SOLROLIX Customer Support (TTY)");
            }
        }
        /// <summary>
        /// Runs on every appearance, so each visit extends the session and logs the page view.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            App.ExtendSession();
            Analytics.TrackEvent(GetType().Name);
        }
    }
}
