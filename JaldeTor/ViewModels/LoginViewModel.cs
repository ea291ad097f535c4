/*
 * Drives the sign-in screen: it holds the field styling, password visibility and remember-username
 * state the page binds to, and runs the sign-in flow. Construction first asks the data store about
 * the app version to choose an update or security popup. It then restores a remembered username
 * and decides whether biometric sign-in is offered. Both a password sign-in and a successful
 * biometric check reach ValidateLoginFromServer, which authenticates, saves the credentials and
 * username, and fetches the dashboard with one retry. StartMainPage then replaces the login page
 * with MainPage, and failed sign-ins clear the saved biometric settings.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using JaldeTor.Helpers;
using JaldeTor.Interfaces;
using JaldeTor.Models;
using JaldeTor.Services;
using JaldeTor.Views;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace JaldeTor.ViewModels
{
    public class LoginViewModel : BaseViewModel
    {
        /// <summary>
        /// The page that owns this view model. It is used for alerts and for the navigation stack
        /// that StartMainPage rewrites.
        /// </summary>
        private readonly Page _loginViewPage;
        /// <summary>
        /// Shows the progress overlay with HudMsg during ValidateLoginFromServer. The finally block
        /// of ExecuteLoginCommand dismisses it on every exit.
        /// </summary>
        private readonly IHud _hud = DependencyService.Get<IHud>();
        private bool _userPasswordEyeVisibility = true;
        /// <summary>
        /// Fixed at construction from the device's biometric availability check. Both the biometric
        /// button and the post-login offer of biometric sign-in require it.
        /// </summary>
        private readonly bool _isTouchIdSupported;

        private string _imgShowHidePassIcon = AppConstants.PassShow;

        /// <summary>
        /// Mirrors the persisted RememberMyUserName flag. RememberMyUserNameCommand flips the two
        /// together with the checkbox image.
        /// </summary>
        private bool _isChecked;
        private string _valueImage;
        private string _loginPageMessage;
        private bool _isLoginPageMessageVisible;
        private bool _isTouchIdAvailable;
        private readonly AccountManagerUtils _accountManagerUtils;

        private readonly ILogging _logger = new Logging();

        // Login Entry View
        private Color _userNameEntryTextColor;
        private Color _userNameEntryPlaceHolderColor;
        private Color _userNameEntryBoxLineColor;
        private bool _userNameEntryErrorVisibility;

        private Color _userPasswordEntryTextColor;
        private Color _userPasswordEntryPlaceHolderColor;
        private Color _userPasswordEntryBoxLineColor;
        private bool _userPasswordEntryErrorVisibility;
        private bool _isPasswordVisible;
        private string _popupHeaderTitle;
        private string _popupMessage;
        private string _popupAcceptButtonText;
        private string _popupDeclineButtonText;
        private bool _loginIsEnabled = true;
        private Command _loginCommand;
        private LoginPopupWarning _popupWarning;
        private string _newLoginExperienceMessage = string.Empty;
        private bool _createAccountForgotPasswordVisible;
        private bool _newLoginExperienceMessageVisibility;

        /// <summary>
        /// The forced texts are used when the server marks this version deprecated and set only a
        /// decline button. The optional texts also set an accept button.
        /// </summary>
        private const string UpdateAppTitleOptional = "Update Available";
        private const string UpdateAppMessageOptional = "A new version of the SOLROLIX app is available. Update now to take advantage of the latest features.";
        private const string UpdateAppButtonOptional = "Update";
        private const string UpdateAppTitleForced = "New Version Available";
        private const string UpdateAppMessageForced = "The SOLROLIX app needs to apply an important update to improve your experience.";
        private const string UpdateAppButtonForced = "Update the app";
        /// <summary>
        /// The first message is the one the constructor shows, paired with
        /// CreateAccountForgotPasswordVisible set to true.
        /// </summary>
        private const string NewLoginWithCreateAccountForgotPassword = "We're updating our sign in experience. If you are unable to access an existing account, you will need to update your registration by selecting \"Create an Account\" below.";
        private const string NewLoginWithoutCreateAccountForgotPassword = "We're updating our sign in experience. If you are unable to access an existing account, you will need to update your registration on insurer.example.";

        public LoginViewModel(Page loginViewPage)
        {
            // This runs before anything else because GetVersionInfo also fills the popup texts. It
            // may set LoginIsEnabled to false, which the biometric command's can-execute check
            // reads.
            VersionInfo = GetVersionInfo();
            _loginViewPage = loginViewPage;
            _accountManagerUtils = new AccountManagerUtils();

            // A username is restored only when the remember flag is set and a stored name exists.
            // A stored name that is null or empty clears the saved biometric settings, since
            // SetResultAsync looks up the saved account by that name.
            if (ApplicationPropertiesUtils.ReadProperty<bool>(AppConstants.RememberMyUserName))
            {
                _isChecked = true;
                ImageResource = AppConstants.Checkbox_Checked;

                if (ApplicationPropertiesUtils.IsPropertyExist(AppConstants.MyUserName))
                {
                    App.UserName = Username = ApplicationPropertiesUtils.ReadProperty<string>(AppConstants.MyUserName);

                    if (string.IsNullOrEmpty(Username))
                    {
                        ResetSavedAuthentication();
                    }
                }
            }
            else
            {
                _isChecked = false;
                ImageResource = AppConstants.Checkbox;
            }

            // The sign-out text is prepared but hidden. Setting its visibility to false also makes
            // the new sign-in experience message visible through LoginPageMessageVisibility's
            // setter.
            LoginPageMessage = "You have successfully signed out.";
            LoginPageMessageVisibility = false;

            HudMsg = "Logging in...";

            NewLoginExperienceMessage = NewLoginWithCreateAccountForgotPassword;
            CreateAccountForgotPasswordVisible = true;


            _isTouchIdSupported = CrossFingerprint.Current.IsAvailableAsync(false).Result;
            AuthenticationTypeLabel = string.Empty;
            // The biometric button is shown only when the device supports it and the user accepted
            // the post-login offer that stores IsTouchId. The label then names the device's
            // method.
            if (_isTouchIdSupported && ApplicationPropertiesUtils.ReadProperty<bool>(AppConstants.IsTouchId))
            {
                IsTouchIdAvailable = true;
                SetAuthenticationLabelByType();
            }
            else
            {
                IsTouchIdAvailable = false;
            }
            InitEntryView();
        }

        public string Username { get; set; }

        public string Password { get; set; }

        public string AuthenticationTypeLabel { get; set; }

        /// <summary>
        /// These flags are set true by ShowUserNameError and ShowUserPasswordError. They are set
        /// false by the Init entry methods and after a successful dashboard load.
        /// </summary>
        public bool IsPasswordError { get; set; }
        public bool IsUserNameError { get; set; }
        public VersionInfo VersionInfo { get; }


        public bool IsTouchIdAvailable
        {
            get => _isTouchIdAvailable;
            set
            {
                _isTouchIdAvailable = value;
                SetProperty(ref _isTouchIdAvailable, value);
            }
        }

        // Login Entry View Support
        public Color UserNameEntryTextColor
        {
            get => _userNameEntryTextColor;
            set
            {
                _userNameEntryTextColor = value;
                SetProperty(ref _userNameEntryTextColor, value);
            }
        }

        public Color UserNameEntryPlaceHolderColor
        {
            get => _userNameEntryPlaceHolderColor;
            set
            {
                _userNameEntryPlaceHolderColor = value;
                SetProperty(ref _userNameEntryPlaceHolderColor, value);
            }
        }

        public bool UserNameEntryErrorVisibility
        {
            get => _userNameEntryErrorVisibility;
            set
            {
                _userNameEntryErrorVisibility = value;
                SetProperty(ref _userNameEntryErrorVisibility, value);
            }
        }

        public Color UserNameEntryBoxLineColor
        {
            get => _userNameEntryBoxLineColor;
            set
            {
                _userNameEntryBoxLineColor = value;
                SetProperty(ref _userNameEntryBoxLineColor, value);
            }
        }

        public Color UserPasswordEntryTextColor
        {
            get => _userPasswordEntryTextColor;
            set
            {
                _userPasswordEntryTextColor = value;
                SetProperty(ref _userPasswordEntryTextColor, value);
            }
        }

        public Color UserPasswordEntryPlaceHolderColor
        {
            get => _userPasswordEntryPlaceHolderColor;
            set
            {
                _userPasswordEntryPlaceHolderColor = value;
                SetProperty(ref _userPasswordEntryPlaceHolderColor, value);
            }
        }

        public bool UserPasswordEntryErrorVisibility
        {
            get => _userPasswordEntryErrorVisibility;
            set
            {
                _userPasswordEntryErrorVisibility = value;
                SetProperty(ref _userPasswordEntryErrorVisibility, value);
            }
        }

        public bool UserPasswordEyeVisibility
        {
            get => _userPasswordEyeVisibility;
            set
            {
                _userPasswordEyeVisibility = value;
                SetProperty(ref _userPasswordEyeVisibility, value);
            }
        }

        public Color UserPasswordEntryBoxLineColor
        {
            get => _userPasswordEntryBoxLineColor;
            set
            {
                _userPasswordEntryBoxLineColor = value;
                SetProperty(ref _userPasswordEntryBoxLineColor, value);
            }
        }

        public string ImgShowHidePassIcon
        {
            get => _imgShowHidePassIcon;
            set
            {
                _imgShowHidePassIcon = value;
                SetProperty(ref _imgShowHidePassIcon, value);
            }
        }

        /// <summary>
        /// Also swaps the eye icon: true selects PassShow and false selects PassHide.
        /// ShowOrHidePasswordCommand's toggle therefore keeps the icon and the flag in step.
        /// </summary>
        public bool IsPasswordVisible
        {
            get => _isPasswordVisible;
            set
            {
                _isPasswordVisible = value;
                SetProperty(ref _isPasswordVisible, value);
                ImgShowHidePassIcon = _isPasswordVisible ?
                    AppConstants.PassShow :
                    AppConstants.PassHide;
            }
        }


        public string LoginPageMessage
        {
            get => _loginPageMessage;
            set
            {
                _loginPageMessage = value;
                SetProperty(ref _loginPageMessage, value);
            }
        }

        /// <summary>
        /// Keeps the sign-out message and the new sign-in experience message mutually exclusive, so
        /// showing one hides the other.
        /// </summary>
        public bool LoginPageMessageVisibility
        {
            get => _isLoginPageMessageVisible;
            set
            {
                NewLoginExperienceMessageVisibility = !value;
                _isLoginPageMessageVisible = value;
                SetProperty(ref _isLoginPageMessageVisible, value);
            }
        }

        public bool NewLoginExperienceMessageVisibility
        {
            get => _newLoginExperienceMessageVisibility;
            set => SetProperty(ref _newLoginExperienceMessageVisibility, value);
        }

        public string ImageResource
        {
            get => _valueImage;
            set
            {
                _valueImage = value;
                SetProperty(ref _valueImage, value);
            }
        }

        public string PopupHeaderTitle
        {
            get => _popupHeaderTitle;
            set => SetProperty(ref _popupHeaderTitle, value);
        }


        public string PopupMessage
        {
            get => _popupMessage;
            set => SetProperty(ref _popupMessage, value);
        }


        public string PopupAcceptButtonText
        {
            get => _popupAcceptButtonText;
            set => SetProperty(ref _popupAcceptButtonText, value);
        }

        public string PopupDeclineButtonText
        {
            get => _popupDeclineButtonText;
            set => SetProperty(ref _popupDeclineButtonText, value);
        }

        /// <summary>
        /// False only when GetVersionInfo finds this version deprecated. The biometric command's
        /// can-execute delegate reads it.
        /// </summary>
        public bool LoginIsEnabled
        {
            get => _loginIsEnabled;
            set => SetProperty(ref _loginIsEnabled, value);
        }

        public LoginPopupWarning PopupWarning
        {
            get => _popupWarning;
            set => SetProperty(ref _popupWarning, value);
        }

        public string NewLoginExperienceMessage
        {
            get => _newLoginExperienceMessage;
            set => SetProperty(ref _newLoginExperienceMessage, value);
        }

        public bool CreateAccountForgotPasswordVisible
        {
            get => _createAccountForgotPasswordVisible;
            set => SetProperty(ref _createAccountForgotPasswordVisible, value);
        }

        /// <summary>
        /// Created once and cached so ChangeCanExecute acts on the same instance the view is bound
        /// to. It can run only while IsBusy is false.
        /// </summary>
        public Command LoginCommand
        {
            get
            {
                return _loginCommand ?? (_loginCommand = new Command(async () => await ExecuteLoginCommand(), () => !IsBusy));
            }
        }

        /// <summary>
        /// Restores the password field's normal look and clears its error. This also undoes
        /// ShowUserPasswordError's hidden eye toggle and sets IsPasswordVisible to true, which
        /// picks the PassShow icon.
        /// </summary>
        public  void InitPasswordEntryView()
        {
            UserPasswordEntryTextColor = AppConstants.TextColor;
            UserPasswordEntryPlaceHolderColor = AppConstants.PlaceHolderColor;
            UserPasswordEntryBoxLineColor = AppConstants.EntryBorderLineColor;
            UserPasswordEntryErrorVisibility = false;

            UserPasswordEyeVisibility = true;
            IsPasswordVisible = true;
            IsPasswordError = false;

        }


        /// <summary>
        /// Restores the username field's normal look; this is the counterpart of ShowUserNameError.
        /// </summary>
        public void InitUserNameEntryView()
        {
            UserNameEntryTextColor = AppConstants.TextColor;
            UserNameEntryPlaceHolderColor = AppConstants.PlaceHolderColor;
            UserNameEntryBoxLineColor = AppConstants.EntryBorderLineColor;
            UserNameEntryErrorVisibility = false;
            IsUserNameError = false;

        }

        /// <summary>
        /// Trims both inputs, then runs at most one sign-in at a time: IsBusy blocks re-entry and,
        /// through ChangeCanExecute, disables LoginCommand. An empty username is reported before an
        /// empty password, so with both empty only the username error shows. The server is called
        /// only when both inputs are present.
        /// </summary>
        public async Task ExecuteLoginCommand()
        {
            Username = Username.SafeTrim();
            Password = Password.SafeTrim();

            // The trimmed username is sent to AppCenter as the user id before the busy check, so
            // even a tap rejected as re-entrant updates it.
            AppCenter.SetUserId(Username);

            if (IsBusy)
            {
                return;
            }

            IsBusy = true;
            LoginCommand.ChangeCanExecute();

            // The finally block restores IsBusy, re-enables the command and dismisses the overlay
            // on every exit, including the early return when there is no internet access.
            try
            {
                // Only full internet access counts. Any other NetworkAccess value, such as
                // ConstrainedInternet or Local, stops here with a message.
                if (!Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    await DisplayMessage("Please check your internet connection and try again.", "We're sorry...", "OK");
                    return;
                }

                if (string.IsNullOrEmpty(Username))
                {
                    ShowUserNameError();
                }
                else if (string.IsNullOrEmpty(Password))
                {
                    ShowUserPasswordError();
                }
                else
                {
                    await ValidateLoginFromServer(Username, Password);
                }
            }
            finally
            {
                IsBusy = false;
                LoginCommand.ChangeCanExecute();
                _hud.Dismiss();
            }
        }

        /// <summary>
        /// ForgotPassword and CreateAccount each log an analytics event and open the matching
        /// sign-in site page through OpenBrowserWithAlertAsync. Each read creates a new Command.
        /// </summary>
        public Command ForgotPassword
        {
            get =>
                new Command(async () =>
                {
                    Analytics.TrackEvent("ForgotPasswordTapped");
                    await OpenBrowserWithAlertAsync("https://login.insurer.example/signin/forgot-password");
                });
        }

        public Command CreateAccount
        {
            get =>
                new Command(async () =>
                {
                    Analytics.TrackEvent("CreateAccountTapped");
                    await OpenBrowserWithAlertAsync("https://login.insurer.example/signin/register");
                });
        }

        /// <summary>
        /// Opens SlideNavigationViewPage, wrapped in its own NavigationPage, as a modal page on the
        /// UI thread.
        /// </summary>
        public Command MoreBottomSheetCommand
        {
            get
            {
                return new Command(() =>
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await _loginViewPage.Navigation.PushModalAsync(
                            new NavigationPage(new SlideNavigationViewPage()));
                    });
                });
            }
        }

        /// <summary>
        /// Toggles the remember flag and persists it at once. The username itself is written on
        /// every successful sign-in regardless of this flag; the flag only decides whether the
        /// constructor restores it.
        /// </summary>
        public Command RememberMyUserNameCommand
        {
            get
            {
                return new Command(() =>
                {
                    if (_isChecked)
                    {
                        _isChecked = false;
                        ApplicationPropertiesUtils.WriteProperty(AppConstants.RememberMyUserName, false);
                        ImageResource = AppConstants.Checkbox;
                    }
                    else
                    {
                        _isChecked = true;
                        ApplicationPropertiesUtils.WriteProperty(AppConstants.RememberMyUserName, true);
                        ImageResource = AppConstants.Checkbox_Checked;
                    }
                });
            }
        }

        public Command ShowOrHidePasswordCommand
        {
            get
            {
                return new Command(() =>
                {
                    IsPasswordVisible = !_isPasswordVisible;
                });
            }
        }

        public Command LoginWithBioMetric
        {
            get
            {
                // Like SIGN IN, a tap does nothing while sign-in is disabled for a deprecated version.
                return new Command(async () =>
                {
                    var config = new AuthenticationRequestConfiguration("Sign into SOLROLIX", "Please sign in to access your information.");

                    // A non-empty ErrorMessage ends the attempt without any message. An
                    // authenticated result that was not canceled signs in with the saved
                    // credentials. An unauthenticated result clears the saved biometric settings,
                    // which also sets IsTouchIdAvailable to false.
                    var fingerAuth = await CrossFingerprint.Current.AuthenticateAsync(config);
                    if (string.IsNullOrEmpty(fingerAuth.ErrorMessage))
                    {
                        if (fingerAuth.Authenticated && fingerAuth.Status != FingerprintAuthenticationResultStatus.Canceled)
                        {
                            await SetResultAsync(fingerAuth);
                        }
                        else if (!fingerAuth.Authenticated)
                        {
                            ResetSavedAuthentication();
                        }
                    }
                }, () => LoginIsEnabled);
            }
        }

        /// <summary>
        /// Each read of this property calls HelperUtils.OpenAppInStore and returns its task.
        /// </summary>
        public Task OpenInAppStore => HelperUtils.OpenAppInStore();


        /// <summary>
        /// Waits synchronously on the data store's version check, which is sent the app version,
        /// session id and a new correlation id. On Ok, a deprecated version gets the forced popup
        /// and a version that is not the latest gets the optional one; a current version leaves the
        /// popup fields unset. A CertPinning response sets the security popup and marks the warning
        /// as shown, so the dashboard loop does not repeat it. Payload is returned for any response
        /// code.
        /// </summary>
        private VersionInfo GetVersionInfo()
        {
            var currentAppVersion = Task.Run(async () => await DataStore.GetCurrentAppVersion(
                AppInfo.VersionString,
                App.SessionId,
                Guid.NewGuid())).Result;

            if (currentAppVersion.ResponseCode == DataStoreResponseCode.Ok)
            {
                if (currentAppVersion.Payload.Deprecated)
                {
                    PopupHeaderTitle = UpdateAppTitleForced;
                    PopupMessage = UpdateAppMessageForced;
                    PopupDeclineButtonText = UpdateAppButtonForced;
                    LoginIsEnabled = false;
                    PopupWarning = LoginPopupWarning.DeprecatedPopup;
                }
                else if (!currentAppVersion.Payload.IsUsingLatestVersion)
                {
                    PopupHeaderTitle = UpdateAppTitleOptional;
                    PopupMessage = UpdateAppMessageOptional;
                    PopupAcceptButtonText = UpdateAppButtonOptional;
                    PopupDeclineButtonText = "Not now";
                    PopupWarning = LoginPopupWarning.RecommendedPopup;
                }
            }
            else if (currentAppVersion.ResponseCode == DataStoreResponseCode.CertPinning)
            {
                App.CertPinningWarningHasShown = true;
                PopupWarning = LoginPopupWarning.CertPinningPopup;
                PopupHeaderTitle = "Security Warning";
                PopupMessage = "Warning. An issue has been detected with your device." +
                                    "The security, performance or reliability of this mobile application may be negatively impacted.";
                PopupDeclineButtonText = "OK";
            }
            return currentAppVersion.Payload;
        }

        /// <summary>
        /// Builds the biometric button text as "Sign in with " followed by the helper's name for
        /// the device's authentication type.
        /// </summary>
        private void SetAuthenticationLabelByType()
        {
            AuthenticationTypeLabel = string.Format("Sign in with {0}",HelperUtils.GetBioMetricAuthenticationType(GetAuthType()));
        }

        /// <summary>
        /// Blocks until the fingerprint plugin reports the device's authentication type.
        /// </summary>
        private AuthenticationType GetAuthType()
            => CrossFingerprint.Current.GetAuthenticationTypeAsync().Result;

        private void InitEntryView()
        {
            InitUserNameEntryView();
            InitPasswordEntryView();
        }

        /// <summary>
        /// Turns biometric sign-in off: it hides the button and clears IsTouchId and
        /// ShowTouchIdAlert. The next successful password sign-in therefore offers biometric
        /// sign-in again.
        /// </summary>
        private void ResetSavedAuthentication()
        {
            IsTouchIdAvailable = false;
            ApplicationPropertiesUtils.WriteProperty(AppConstants.ShowTouchIdAlert, false);
            ApplicationPropertiesUtils.WriteProperty(AppConstants.IsTouchId, false);
        }

        /// <summary>
        /// Signs in through the identity service, then loads the dashboard and moves to MainPage.
        /// The correlation id created here is shared by the login call, both dashboard attempts and
        /// any error log entry.
        /// </summary>
        private async Task ValidateLoginFromServer(string userName, string userPassword)
        {
            var correlationId = Guid.NewGuid();

            _hud.Show(HudMsg);
            IIdentityService identityService = new OktaIdentityService(
                App.IdentityClient,
                App.IdentityOptions,
                new Logging(),
                App.SessionId);
            var userCredentials = new UserCredentials(userName, userPassword);
            var result = await identityService.LoginAsync(userCredentials, correlationId);

            // An Unauthorized code gets the wrong-credentials message; any other failure gets the
            // server-problem message. Both clear the saved biometric settings, so the saved
            // credentials are not used again until a later successful sign-in offers biometric
            // sign-in anew.
            if (!result.Payload.AuthSuccess)
            {
                _hud.Dismiss();
                if (result.ResponseCode == DataStoreResponseCode.Unauthorized)
                {
                    Analytics.TrackEvent("AuthenticationFailPopupDisplayed");
                    await DisplayMessage(
                        "The email and password combination entered does not match our records.\r\n" +
                        "\r\n" +
                        "Please try again."
                    , "Sign In Error", "OK");
                }
                else
                {
                    Analytics.TrackEvent("LoginServerFailure");
                    await DisplayMessage(
                        "There was a problem connecting to the server. Please try logging in again and let us know if the problem persists.",
                        "We're sorry...", "OK");
                }
                ResetSavedAuthentication();
                return;
            }

            // After success, the token expiry is recorded and the credentials are saved through
            // AccountManagerUtils. SetResultAsync reads them back from there for biometric
            // sign-in.
            App.SetToken(result.Payload.ExpiresIn);

            AppCenter.SetUserId(userCredentials.UserName);
            await _accountManagerUtils.SaveAccount(userName, userPassword);

            if (!string.IsNullOrEmpty(userName))
            {
                ApplicationPropertiesUtils.WriteProperty(AppConstants.MyUserName, userName);
                App.UserName = userName;
            }

            var dashboard = new DashboardDTO();
            // Runs at most two dashboard attempts (i = 0 and 1). Ok stores the logged-in flag and
            // ends the loop. CertPinning and WafError show a message and try once more, and any
            // other code is logged and ends the loop. For example, WafError followed by Ok shows
            // one message and then succeeds. StartMainPage receives the last response.
            for (int i = 0; i <= 1; i++)
            {
                dashboard = await DataStore.GetDashboard(App.SessionId, correlationId);
                _hud.Dismiss();

                if (dashboard.ResponseCode == DataStoreResponseCode.Ok)
                {
                    IsPasswordError = false;
                    IsUserNameError = false;
                    ApplicationPropertiesUtils.WriteProperty(AppConstants.IsLoggedIn, true);
                    // The offer appears only while ShowTouchIdAlert is unset, which is until
                    // ResetSavedAuthentication clears it. The answer is stored in IsTouchId, which
                    // the constructor reads on the next visit.
                    if (_isTouchIdSupported && !ApplicationPropertiesUtils.ReadProperty<bool>(AppConstants.ShowTouchIdAlert))
                    {
                        var authType = HelperUtils.GetBioMetricAuthenticationType(GetAuthType());
                        var useFingerOrFaceId = await _loginViewPage.DisplayAlert(string.Format("Sign in with {0}", authType),
                            string.Format("Would you like to sign in faster using {0}?", authType),
                            "OK, thanks!", "No");

                        ApplicationPropertiesUtils.WriteProperty(AppConstants.ShowTouchIdAlert, true);
                        ApplicationPropertiesUtils.WriteProperty(AppConstants.IsTouchId, useFingerOrFaceId);
                    }

                    break;
                }

                switch (dashboard.ResponseCode)
                {
                    case DataStoreResponseCode.CertPinning:
                        // The security message is shown only if neither GetVersionInfo nor an
                        // earlier attempt has shown it already.
                        if (!App.CertPinningWarningHasShown)
                        {
                            await DisplayMessage("Warning. An issue has been detected with your device." +
                                                 "The security, performance or reliability of this mobile application may be negatively impacted.",
                                "Security Warning", "OK");
                        }

                        App.CertPinningWarningHasShown = true;
                        break;
                    case DataStoreResponseCode.WafError:
                        // HelperUtils.WafMessageFormatter builds the title and text that are shown
                        // from the response message and the given default text.
                        var wafDisplayMessage =
                            HelperUtils.WafMessageFormatter(dashboard.ResponseMessage, "Something's not working right");
                        await DisplayMessage(wafDisplayMessage.Message, wafDisplayMessage.MessageTitle, "OK");
                        break;
                    default:
                        var apiError = HelperUtils.GetApiErrors(dashboard.ApiErrors);
                        var loggingArgs = new LoggingEventArgs
                        {
                            SessionId = App.SessionId,
                            CorrelationId = correlationId,
                            Message = dashboard.ResponseMessage + " API Errors: " + apiError,
                            Method = "ValidateLoginFromServer"
                        };
                        _logger.LogError(loggingArgs);
                        break;
                }

                // Only CertPinning and WafError go on to a second attempt; an Ok response has
                // already left the loop above.
                if (dashboard.ResponseCode != DataStoreResponseCode.CertPinning && dashboard.ResponseCode != DataStoreResponseCode.WafError)
                {
                    break;
                }
            }
            _hud.Dismiss();
            StartMainPage(dashboard);
        }

        /// <summary>
        /// Publishes the dashboard payload on App. On the UI thread it then inserts MainPage before
        /// the first page in the stack and pops to root, which leaves MainPage as the root and
        /// removes the login page.
        /// </summary>
        private void StartMainPage(DashboardDTO dashboard)
        {
            App.DashboardRs = dashboard.Payload;

            Device.BeginInvokeOnMainThread(async () =>
            {
                _loginViewPage.Navigation.InsertPageBefore(new MainPage(), _loginViewPage.Navigation.NavigationStack.First());
                await _loginViewPage.Navigation.PopToRootAsync();
            });
        }

        /// <summary>
        /// Marks the username field with error colors and its error message; InitUserNameEntryView
        /// undoes this.
        /// </summary>
        private void ShowUserNameError()
        {
            UserNameEntryTextColor = AppConstants.ErrorTextColor;
            UserNameEntryPlaceHolderColor = AppConstants.ErrorPlaceHolderColor;
            UserNameEntryBoxLineColor = AppConstants.ErrorEntryBorderLineColor;
            UserNameEntryErrorVisibility = true;
            IsUserNameError = true;
        }

        /// <summary>
        /// Called from the biometric command only with an authenticated result. It reads the stored
        /// username, looks up the saved account and signs in with it through
        /// ValidateLoginFromServer.
        /// </summary>
        private async Task SetResultAsync(FingerprintAuthenticationResult result)
        {
            try
            {
                if (result.Authenticated)
                {
                    App.UserName = ApplicationPropertiesUtils.ReadProperty<string>(AppConstants.MyUserName);
                    var userAccount = await _accountManagerUtils.GetAccount(App.UserName);

                    await ValidateLoginFromServer(userAccount.UserName, userAccount.UserPassword);
                }
                else
                {
                    var errorMessage = string.IsNullOrEmpty(result.ErrorMessage) ? "The email and password combination entered does not match our records.\r\n" +
                        "\r\n" +
                        "Please try again." : result.ErrorMessage;
                    await _loginViewPage.DisplayAlert("SOLROLIX", errorMessage, "OK");
                }
            }
            catch (Exception ex)
            {
                // Any exception, for example from the account lookup or the sign-in, is reported
                // to AppCenter Crashes keyed by the class name. A generic failure message is then
                // shown and the biometric settings are cleared.
                var properties = new System.Collections.Generic.Dictionary<string, string> {
                    { GetType().Name, "LoginWithBioMetric" }
                };
                Crashes.TrackError(ex, properties);
                await DisplayMessage("The email and password combination entered does not match our records.\r\n" +
                    "\r\n" +
                    "Please try again.","Authentication Failed", "OK");
                ResetSavedAuthentication();
            }
        }

        /// <summary>
        /// Works like ShowUserNameError but also hides the eye toggle, which InitPasswordEntryView
        /// shows again.
        /// </summary>
        private void ShowUserPasswordError()
        {
            UserPasswordEntryTextColor = AppConstants.ErrorTextColor;
            UserPasswordEntryPlaceHolderColor = AppConstants.ErrorPlaceHolderColor;
            UserPasswordEntryBoxLineColor = AppConstants.ErrorEntryBorderLineColor;
            UserPasswordEntryErrorVisibility = true;
            UserPasswordEyeVisibility = false;
            IsPasswordError = true;
        }
    }
}
