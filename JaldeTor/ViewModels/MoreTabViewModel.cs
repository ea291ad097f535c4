/*
 * Builds the list of rows for the More tab and supplies the command each row runs when it is
 * tapped. The survey service is resolved once in the constructor and read only when the feedback
 * row runs. Each command property builds a new Command on every read, so the list keeps the
 * instances that existed when GetPageList ran. Rows either push a modal page on the app's main
 * page navigation, or record an analytics event and open a web page through the base-class helper
 * OpenBrowserWithAlertAsync.
 */
using System.Collections.Generic;
using System;
using Microsoft.AppCenter.Analytics;
using JaldeTor.Helpers;
using JaldeTor.Models;
using JaldeTor.Views;
using Xamarin.Forms;
using JaldeTor.Interfaces;

namespace JaldeTor.ViewModels
{
    public class MoreTabViewModel : BaseViewModel
    {
        private List<PageModel> _pageList;

        /// <summary>
        /// Bound list of rows. Each PageModel holds a display title, the command to run, and a
        /// per-row identifier string.
        /// </summary>
        public List<PageModel> PageSourceList
        {
            get { return _pageList; }
            set
            {
                _pageList = value;
                SetProperty(ref _pageList, value, nameof(PageSourceList));
            }
        }

        private readonly IQualtrics _qualtrics;

        public MoreTabViewModel()
        {
            // GlobalInstance makes DependencyService hand back one shared instance instead of
            // creating a new one for this call.
            _qualtrics = DependencyService.Get<IQualtrics>(DependencyFetchTarget.GlobalInstance);
            GetPageList();
        }

        void GetPageList()
        {
            // The order of this list is the order the rows appear in. Each command getter runs
            // once here, so each row keeps its own Command instance.
            PageSourceList = new List<PageModel>
            {
                new PageModel("My profile", MyProfileItemClickCommand, "MyProfileRow"),
                new PageModel("Contact us", ContactUsItemClickCommand, "ContactUsRow"),
                new PageModel("About SOLROLIX", AboutSolrolixItemClickCommand, "AboutSOLROLIXRow"),
                new PageModel("Terms of Use", TermOfUseCommand, "TermsOfUseRow"),
                new PageModel("Privacy policy", PrivacyPolicyItemClickCommand, "PrivacyPolicyRow"),
                new PageModel("Give app feedback", FeedbackItemClickCommand, "FeedbackRow")
            };
        }



        public Command MyProfileItemClickCommand
        {
            get { return new Command(async () => await App.Current.MainPage.Navigation.PushModalAsync(new ProfilePage())); }
        }

        public Command ContactUsItemClickCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // The analytics event is recorded before the contact page is pushed.
                    Analytics.TrackEvent(AppConstants.ContactUsFromInsideSOLROLIX);
                    await App.Current.MainPage.Navigation.PushModalAsync(new ContactUsPage());
                });
            }
        }

        public Command AboutSolrolixItemClickCommand
        {
            get { return new Command(async () => await App.Current.MainPage.Navigation.PushModalAsync(new LearnAboutSolrolixPage())); }
        }

        public Command PrivacyPolicyItemClickCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // The privacy and terms rows each record a fixed event name and then open a
                    // fixed web address through the base-class browser helper.
                    Analytics.TrackEvent("PrivacyPolicyAuthenticated");
                    await OpenBrowserWithAlertAsync("https://www.healthplan.example/legal/privacy-policy?utm_source=mobileapp&utm_medium=authenticated");
                });
            }
        }

        public Command TermOfUseCommand
        {
            get
            {
                return new Command(async () =>
                {
                    Analytics.TrackEvent("TermsOfUseAuthenticated");
                    await OpenBrowserWithAlertAsync("https://www.healthplan.example/legal/terms-of-use");
                });
            }
        }

        public Command FeedbackItemClickCommand
        {
            get
            {
                return new Command(async () =>
                {
                    Analytics.TrackEvent(AppConstants.FeedbackFromInsideSOLROLIX);
                    // Asks the survey service for a survey address built from three constants. If
                    // it returns null or empty, the fixed fallback AppConstants.Q2_SURVEY_URL is
                    // opened instead, so the row always opens some page.
                    var url = _qualtrics.GetSurveyURL(AppConstants.Q2_BRAND_ID, AppConstants.Q2_PROJECT_ID, AppConstants.Q2_INTERCEPT_ID);
                    if (!string.IsNullOrEmpty(url))
                    {
                        await OpenBrowserWithAlertAsync(url);
                    }
                    else
                    {
                        await OpenBrowserWithAlertAsync(AppConstants.Q2_SURVEY_URL);
                    } 
                });
            }
        }
    }
}
