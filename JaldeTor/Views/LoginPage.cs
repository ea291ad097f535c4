/*
 * Sets up the login view model as the binding context and logs page lifecycle events to analytics.
 * Each time the page appears it warns about rooted or jailbroken devices, shows any version or
 * certificate-pinning popup the view model requests, and then either starts biometric sign-in or
 * shows a survey after a sign-out. The sign-out constructor keeps a message visible, which steers
 * that last step toward the survey instead of biometrics.
 */
using System;
using System.Collections.Generic;
using Microsoft.AppCenter.Analytics;
using JaldeTor.Helpers;
using JaldeTor.Interfaces;
using JaldeTor.ViewModels;
using Xamarin.Forms;

namespace JaldeTor.Views
{
    public partial class LoginPage : BasePage
    {
        #region Private variables
        private string _pageName;
        private LoginViewModel _viewModel;
        private IQualtrics _qualtrics;
        private readonly string _signOutMessage = null;
        /// <summary>
        /// Keeps the survey to one showing per page instance, since OnAppearing runs on every
        /// appearance.
        /// </summary>
        private bool _qualtricsCalled = false;
        #endregion
        #region Constructor
        public LoginPage()
        {
            InitComponents();
        }
        public LoginPage(string signOutMessage)
        {
            InitComponents();
            // The same text goes to the view model for display and into _signOutMessage, which
            // OnAppearing later checks before showing the survey.
            _signOutMessage = _viewModel.LoginPageMessage = signOutMessage;
            _viewModel.LoginPageMessageVisibility = true;
        }
        #endregion

        #region Event Handler
      
        /// <summary>
        /// Resets the password field view only while an error is flagged, so the error clears as
        /// soon as the user edits the field.
        /// </summary>
        private void PasswordEntryTextChanged(object sender, TextChangedEventArgs e)
        {
            if (_viewModel.IsPasswordError)
            {
                _viewModel.InitPasswordEntryView();
            }
        }

        private void UserNameEntryTextChanged(object sender, TextChangedEventArgs e)
        {
            if (_viewModel.IsUserNameError)
            {
                _viewModel.InitUserNameEntryView();
            }
        }

        private void InitComponents()
        {
            this.InitializeComponent();
            // The page's type name serves as both the automation id and the analytics page name.
            AutomationId = _pageName = GetType().Name;
            // Both constructors run this, so _viewModel exists before the sign-out constructor
            // writes to it.
            BindingContext = _viewModel = new LoginViewModel(this);
            _qualtrics = DependencyService.Get<IQualtrics>();
        }

        #endregion


        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            AnalyticsHelper.LogOnDisappearing(_pageName);
        }
        protected override void OnParentSet()
        {
            base.OnParentSet();
            AnalyticsHelper.LogOnParentSet(Parent, _pageName);
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
                        
            Analytics.TrackEvent( this.GetType().Name );


            var validation = DependencyService.Get<ISecurityCheck>();
            var isRootedJailBroke = validation.CheckRootedJailBroke();
            if (isRootedJailBroke)
            {
                // The alert is awaited, so the tracking event below is sent only after the user
                // dismisses it.
                await DisplayAlert(
                        "Warning",
                        "Your device may be jailbroken/rooted. If this is the case, the security, performance or reliability of this mobile application may be negatively impacted",
                        "OK"
                        );
              
                Analytics.TrackEvent("Jailbreak/Root Detection", new Dictionary<string, string> {
                        { "Category", "Jailbreak/Root Detection" }
                        });
            }

            if (!_viewModel.VersionInfo.IsUsingLatestVersion)
            { 
                switch (_viewModel.PopupWarning)
                {
                    case LoginPopupWarning.DeprecatedPopup:
                        // A deprecated version disables sign-in and offers only one button; once
                        // it is dismissed, the store is opened anyway.
                        LoginButton.IsEnabled = false;
                        await DisplayAlert(_viewModel.PopupHeaderTitle, _viewModel.PopupMessage, _viewModel.PopupDeclineButtonText);
                        // OpenInAppStore is an awaitable property rather than a method call;
                        // awaiting it runs whatever task it holds.
                        await _viewModel.OpenInAppStore;
                        break;

                    case LoginPopupWarning.RecommendedPopup:
                        // DisplayAlert with two buttons returns true when the accept button is
                        // pressed, and only then does the store open.
                        bool userChoice = await DisplayAlert(_viewModel.PopupHeaderTitle, _viewModel.PopupMessage, _viewModel.PopupAcceptButtonText, _viewModel.PopupDeclineButtonText);

                        if (userChoice)
                        {
                            await _viewModel.OpenInAppStore;
                        }
                        break;

                    case LoginPopupWarning.CertPinningPopup:
                        await DisplayAlert(_viewModel.PopupHeaderTitle, _viewModel.PopupMessage, _viewModel.PopupDeclineButtonText);
                        break;
                }
                // Clearing the warning means a later appearance shows no popup unless the view
                // model sets a new one.
                _viewModel.PopupWarning = LoginPopupWarning.None;
            }
            // Biometric sign-in starts only when no sign-out message is showing and sign-in is
            // enabled (not for a deprecated version); after a sign-out the message stays visible,
            // so the survey branch runs instead.
            if (_viewModel != null && !_viewModel.LoginPageMessageVisibility && _viewModel.IsTouchIdAvailable && _viewModel.LoginIsEnabled)
            {
                _viewModel.LoginWithBioMetric.Execute(null);
            }
            else if (_viewModel != null && !_qualtricsCalled && _viewModel.LoginPageMessageVisibility && !string.IsNullOrEmpty(_signOutMessage))
            {
                // The flag is set before the survey call, so a later appearance does not request
                // the survey again.
                _qualtricsCalled = true;
                _qualtrics.DisplayQualtricsSurvey(AppConstants.Q1_BRAND_ID, AppConstants.Q1_PROJECT_ID, AppConstants.Q1_INTERCEPT_ID);
            }           
            
        }

    }
}
