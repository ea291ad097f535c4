/*
 * Builds the dashboard greeting from the first name in the App's cached dashboard response.
 */
using JaldeTor.Models;
using Xamarin.Forms;

namespace JaldeTor.ViewModels
{
    internal class DashboardViewModel : BaseViewModel
    {
        public string WelcomeText { get; set; }

        public DashboardViewModel(Page page)
        {
            // WelcomeText stays null when member information or the first name is missing or
            // empty, and has a trailing space when set.
            if (!string.IsNullOrEmpty(App.DashboardRs.MemberInformation?.FirstName))
                WelcomeText = $@"Welcome, {App.DashboardRs.MemberInformation
                    ?.FirstName} ";
        }
    }
}
