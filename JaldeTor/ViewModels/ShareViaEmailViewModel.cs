/*
 * Sends a member ID card for the plan identified by cardPlanId to an email address the user
 * enters. The address is prefilled from the last one shared by this user, falling back to the
 * member's own email. ShareCardViaEmailCommand is cached and disabled while IsBusy is set, so a
 * second tap cannot start a parallel send. ExecuteShareCardViaEmailCommand checks connectivity,
 * validates the address, and calls DataStore.ShareCard up to twice. InitEmailEntryView and
 * ShowEmailError switch the entry between normal and error styling.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AppCenter.Crashes;
using JaldeTor.Helpers;
using JaldeTor.Interfaces;
using JaldeTor.Models;
using JaldeTor.Services;
using JaldeTor.Views;
using Newtonsoft.Json;
using Naxam.Controls.Forms;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using System.Reflection;

namespace JaldeTor.ViewModels
{
    [Preserve(AllMembers = true)]
    public class ShareViaEmailViewModel : BaseViewModel
    {
        readonly  Page _shareViaEmailViewPage;
        private Command shareCardViaEmailCommand;
        
        /// <summary>
        /// Marked for preservation so the linker keeps this field.
        /// </summary>
        [PreserveAttribute(AllMembers = true)]
        readonly string cardPlanId;

        public string ShareEmailAddress { get; set; }

        /// <summary>
        /// Set when validation or sending fails, and cleared after a successful send or by
        /// InitEmailEntryView. No change notification is raised for it.
        /// </summary>
        public bool IsUserEmailErrorOcuured { get; set; }
        public Color UserEmailEntryTextColor
        {
            get { return _userEmailEntryTextColor; }
            set
            {
                _userEmailEntryTextColor = value;
                SetProperty(ref _userEmailEntryTextColor, value);
            }
        }

        public Color UserEmailEntryPlaceHolderColor
        {
            get { return _userEmailEntryPlaceHolderColor; }
            set
            {
                _userEmailEntryPlaceHolderColor = value;
                SetProperty(ref _userEmailEntryPlaceHolderColor, value);
            }
        }

        private bool _userEmailEntryErrorVisibility = false;

        public bool UserEmailEntryErrorVisibility
        {
            get { return _userEmailEntryErrorVisibility; }
            set
            {
                _userEmailEntryErrorVisibility = value;
                SetProperty(ref _userEmailEntryErrorVisibility, value);
            }
        }

        private bool _userEmailErrorLabelVisibility = false;

        public bool UserEmailErrorLabelVisibility
        {
            get { return _userEmailErrorLabelVisibility; }
            set
            {
                _userEmailErrorLabelVisibility = value;
                SetProperty(ref _userEmailErrorLabelVisibility, value);
            }
        }

        private Color _userEmailEntryTextColor;
        private Color _userEmailEntryPlaceHolderColor;
        private Color _userEmailEntryBoxLineColor;

        private readonly ILogging _logger = new Logging();

        public Color UserEmailEntryBoxLineColor
        {
            get { return _userEmailEntryBoxLineColor; }
            set 
            {
                _userEmailEntryBoxLineColor = value;
                SetProperty(ref _userEmailEntryBoxLineColor, value);
            }

        }

        public ShareViaEmailViewModel(Page shareViaEmailViewPage, string cardPlanId)
        {
            _shareViaEmailViewPage = shareViaEmailViewPage;
            this.cardPlanId = cardPlanId;

            // Preference order: the last address this user shared successfully, stored under
            // AppConstants.MyLastSharedEmail joined with App.UserName, then the member's own
            // email. Keying by user name keeps a second user on the device from seeing the first
            // user's address.
            var email = App.DashboardRs.MemberInformation.Email;

            if (Application.Current.Properties.ContainsKey(AppConstants.MyLastSharedEmail + App.UserName))
            {
                email = (string)Application.Current.Properties[AppConstants.MyLastSharedEmail + App.UserName];
            }
            ShareEmailAddress = email;
           
            InitEmailEntryView();
        }
        /// <summary>
        /// Restores normal colors and hides both error indicators. This is the only place in this
        /// class that clears the error label once it has been shown.
        /// </summary>
        public void InitEmailEntryView()
        {
            UserEmailEntryTextColor = AppConstants.TextColor;
            UserEmailEntryPlaceHolderColor = AppConstants.PlaceHolderColor;
            UserEmailEntryBoxLineColor = AppConstants.EntryBorderLineColor;
            UserEmailEntryErrorVisibility = false;
            IsUserEmailErrorOcuured = false;
            UserEmailErrorLabelVisibility = false;

        }
        /// <summary>
        /// Applies error colors and shows the entry error marker. The |= means a call with false
        /// never hides a label that an earlier invalid-address call showed. For example, an invalid
        /// address followed by an empty one leaves the label visible.
        /// </summary>
        private void ShowEmailError(bool showErrorLabel)
        {
            UserEmailEntryTextColor = AppConstants.ErrorTextColor;
            UserEmailEntryPlaceHolderColor = AppConstants.ErrorPlaceHolderColor;
            UserEmailEntryBoxLineColor = AppConstants.ErrorEntryBorderLineColor;
            UserEmailEntryErrorVisibility = true;
            UserEmailErrorLabelVisibility |= showErrorLabel;
            IsUserEmailErrorOcuured = true;
        }
        public Command SignOutCommand
        {
            get
            { return new Command(async () => { await _shareViaEmailViewPage.Navigation.PushModalAsync(new SignOutPopUpPage()); }); }
        }
        public Command ShareCardViaEmailCommand
        {
            // The command is created once and cached so ChangeCanExecute reaches the same instance
            // the view bound to. Its canExecute returns !IsBusy.
            get { return shareCardViaEmailCommand ?? (shareCardViaEmailCommand = new Command(async () => await ExecuteShareCardViaEmailCommand(), () => { return !IsBusy; })); }
        }
        /// <summary>
        /// One correlation id is shared by both send attempts, so log entries from a single tap can
        /// be linked.
        /// </summary>
        public async Task ExecuteShareCardViaEmailCommand()
        {
            var correlationId = Guid.NewGuid();
            var hud = DependencyService.Get<IHud>(DependencyFetchTarget.GlobalInstance);
            // This guard also covers direct calls that bypass the command's canExecute.
            if (IsBusy)
                return;

            IsBusy = true;
            ShareCardViaEmailCommand.ChangeCanExecute();
            // Offline: the busy state is reset and the method returns before validation, so the
            // entry styling is left as it was.
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                await DisplayMessage("Please check your internet connection and try again.", "We're sorry...");
                IsBusy = false;
                ShareCardViaEmailCommand.ChangeCanExecute();
                hud.Dismiss();
                return;
            }
            // An empty address only restyles the entry. A non-empty address that fails
            // IsValidEmail also shows the error label. Neither case makes a network call, and both
            // fall through to the reset at the end.
            if (string.IsNullOrEmpty(ShareEmailAddress))
            {

                ShowEmailError(false);
            }
            else if (HelperUtils.IsValidEmail(ShareEmailAddress) == false)
            {

                ShowEmailError(true);
            }
            else
            {
                hud.Show(HudMsg, -1, MaskType.Clear);
                // Makes at most two attempts. Ok breaks out. CertPinning and WafError fall through
                // to a second attempt. Any other code breaks after one attempt. For example,
                // CertPinning then Ok sends the card on the second pass, while two CertPinning
                // results end the loop with no success message.
                for (var x = 0; x <= 1; x++)
                {
                    var result = await DataStore.ShareCard(cardPlanId, ShareEmailAddress, App.SessionId, correlationId);
                    if (result.ResponseCode == DataStoreResponseCode.Ok)
                    {
                        // The address is saved as this user's last shared email only after a
                        // successful send. The modal is then popped and the loop exits.
                        Application.Current.Properties[AppConstants.MyLastSharedEmail + App.UserName] = ShareEmailAddress;
                        IsUserEmailErrorOcuured = false;
                        hud.Dismiss();
                        await DisplayMessage("Your ID card has successfully been sent to " + ShareEmailAddress + ".", "Success!");
                        await App.Current.MainPage.Navigation.PopModalAsync();
                        break;
                    }
                    else
                    {
                        switch (result.ResponseCode)
                        {
                            // The shared App flag limits the security warning to once per app run,
                            // even across both attempts and across the email and fax screens.
                            case DataStoreResponseCode.CertPinning:
                                if (!App.CertPinningWarningHasShown)
                                {
                                    await DisplayMessage("Warning. An issue has been detected with your device.The security, performance or reliability of this mobile application may be negatively impacted.", "Security Warning");
                                }
                                App.CertPinningWarningHasShown = true;

                                break;
                            // The WAF response message is formatted into a title and body before
                            // display.
                            case DataStoreResponseCode.WafError:
                                var wafDisplayMessage = HelperUtils.WafMessageFormatter(result.ResponseMessage, "Something's not working right");
                                await DisplayMessage(wafDisplayMessage.Message, wafDisplayMessage.MessageTitle);
                                break;
                            default :
                                var apiError = HelperUtils.GetApiErrors(result.ApiErrors);
                                // Unexpected codes are logged with the session, the correlation
                                // id, the API errors and the method name before the user sees a
                                // generic error.
                                var loggingArgs = new LoggingEventArgs { SessionId = App.SessionId, CorrelationId = correlationId, Message = $"{result.ResponseMessage} API Errors: {apiError}", Method = MethodBase.GetCurrentMethod().Name};
                                _logger.LogError(loggingArgs);
                                await DisplayMessage("We're sorry, but there was an unexpected error.\n\r\n\rPlease try again later.", "Something's not working right");
                                break;
                        }
                        // Only CertPinning and WafError go on to another attempt.
                        if (result.ResponseCode != DataStoreResponseCode.CertPinning && result.ResponseCode != DataStoreResponseCode.WafError)
                            break;
                    }
                }
            }
            // Every path except the offline return ends here and re-enables the command.
            IsBusy = false;
            ShareCardViaEmailCommand.ChangeCanExecute();
            hud.Dismiss();
        }
    }
}
