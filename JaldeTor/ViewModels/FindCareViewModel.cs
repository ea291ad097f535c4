/*
 * Logs a "FindCare" analytics event, then opens the find-care web page through the base class's
 * browser helper.
 */
using System;
using Xamarin.Forms;

namespace JaldeTor.ViewModels
{
    public class FindCareViewModel : BaseViewModel
    {
        public Command FindCare => new Command(async () =>
        {
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("FindCare");
            await OpenBrowserWithAlertAsync("https://www.healthplan.example/find-care/");
        });
    }
}
