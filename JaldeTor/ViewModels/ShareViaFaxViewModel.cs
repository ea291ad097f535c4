/*
 * Sends a member ID card for the plan identified by cardPlanId to a fax number the user enters. It
 * follows the same flow as the email share, but the entry starts empty unless this user shared a
 * fax before, and validation uses IsValidPhone. The cached ShareCardViaFaxCommand is disabled
 * while IsBusy is set. ExecuteShareCardViaFaxCommand checks connectivity, validates the number,
 * and calls DataStore.ShareCard up to twice with the fax number as the destination. Entry styling
 * moves between InitFaxEntryView and ShowFaxNumberError.
 */
using JaldeTor.Helpers;
using JaldeTor.Models;
using JaldeTor.Services;
using JaldeTor.Views;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using JaldeTor.Interfaces;
using System.Reflection;

namespace JaldeTor.ViewModels
{
    [Preserve(AllMembers = true)]
    public class ShareViaFaxViewModel : BaseViewModel
    {
        readonly Page _shareViaFaxViewPage;
        private Command _shareCardViaFaxCommand;
        
        /// <summary>
        /// Marked for preservation so the linker keeps this field.
        /// </summary>
        [PreserveAttribute(AllMembers = true)]
        readonly string _cardPlanId;

        public string FaxNumber { get; set; }

        /// <summary>
        /// Set when validation or sending fails, and cleared on success or by InitFaxEntryView. It
        /// raises no property-changed event.
        /// </summary>
        public bool IsUserFaxNumberErrorOcuured { get; set; }

        public Color UserFaxNumberEntryTextColor
        {
            get { return _userFaxNumberEntryTextColor; }
            set
            {
                _userFaxNumberEntryTextColor = value;
                SetProperty(ref _userFaxNumberEntryTextColor, value);
            }
        }

        public Color UserFaxNumberEntryPlaceHolderColor
        {
            get { return _userFaxNumberEntryPlaceHolderColor; }
            set
            {
                _userFaxNumberEntryPlaceHolderColor = value;
                SetProperty(ref _userFaxNumberEntryPlaceHolderColor, value);
            }
        }

        public bool UserFaxNumberEntryErrorVisibility
        {
            get { return _userFaxNumberEntryErrorVisibility; }
            set
            {
                _userFaxNumberEntryErrorVisibility = value;
                SetProperty(ref _userFaxNumberEntryErrorVisibility, value);
            }
        }

        public bool UserFaxNumberErrorLabelVisibility
        {
            get { return _userFaxNumberErrorLabelVisibility; }
            set
            {
                _userFaxNumberErrorLabelVisibility = value;
                SetProperty(ref _userFaxNumberErrorLabelVisibility, value);
            }
        }

        private Color _userFaxNumberEntryTextColor;
        private Color _userFaxNumberEntryPlaceHolderColor;
        private Color _userFaxNumberEntryBoxLineColor;
        private bool _userFaxNumberEntryErrorVisibility;
        private bool _userFaxNumberErrorLabelVisibility;

        private readonly ILogging _logger = new Logging();

        public Color UserFaxNumberEntryBoxLineColor
        {
            get { return _userFaxNumberEntryBoxLineColor; }
            set
            {
                _userFaxNumberEntryBoxLineColor = value;
                SetProperty(ref _userFaxNumberEntryBoxLineColor, value);
            }
        }
        public ShareViaFaxViewModel(Page shareViaFaxViewPage, string cardPlanId)
        {
            _shareViaFaxViewPage = shareViaFaxViewPage;
            _cardPlanId = cardPlanId;

            // There is no member-data fallback here, so a user who has never faxed starts with an
            // empty entry.
            var faxnumber = string.Empty;

            // The stored number is keyed by AppConstants.MyLastSharedFax joined with App.UserName,
            // so each user on the device gets back only their own last number.
            if (Application.Current.Properties.ContainsKey(AppConstants.MyLastSharedFax + App.UserName))
            {
                faxnumber = (string)Application.Current.Properties[AppConstants.MyLastSharedFax + App.UserName];
            }
            FaxNumber = faxnumber;
           
            InitFaxEntryView();
        }

        /// <summary>
        /// Resets the entry to normal colors and hides the error marker and label. This is the only
        /// reset for the label after ShowFaxNumberError has set it.
        /// </summary>
        public void InitFaxEntryView()
        {
            UserFaxNumberEntryTextColor = AppConstants.TextColor;
            UserFaxNumberEntryPlaceHolderColor = AppConstants.PlaceHolderColor;
            UserFaxNumberEntryBoxLineColor = AppConstants.EntryBorderLineColor;
            UserFaxNumberEntryErrorVisibility = false;
            IsUserFaxNumberErrorOcuured = false;
            UserFaxNumberErrorLabelVisibility = false;

        }
        /// <summary>
        /// Switches to error colors. The |= keeps an already visible label shown when a later call
        /// passes false. For example, an invalid number then an emptied entry still shows the
        /// label.
        /// </summary>
        private void ShowFaxNumberError(bool showErrorLabel)
        {
            UserFaxNumberEntryTextColor = AppConstants.ErrorTextColor;
            UserFaxNumberEntryPlaceHolderColor = AppConstants.ErrorPlaceHolderColor;
            UserFaxNumberEntryBoxLineColor = AppConstants.ErrorEntryBorderLineColor;
            UserFaxNumberEntryErrorVisibility = true;
            UserFaxNumberErrorLabelVisibility |= showErrorLabel;
            IsUserFaxNumberErrorOcuured = true;
        }
        public Command ShareCardViaFaxCommand
        {
            // Cached so the ChangeCanExecute calls below refresh the instance the view is bound
            // to. Tapping is allowed only while IsBusy is false.
            get { return _shareCardViaFaxCommand ?? (_shareCardViaFaxCommand = new Command(async () => await ExecuteShareCardViaFaxCommand(), () => { return !IsBusy; })); }
        }
        public async Task ExecuteShareCardViaFaxCommand()
        {
            var hud = DependencyService.Get<IHud>(DependencyFetchTarget.GlobalInstance);
            var correlationId = Guid.NewGuid();
            // Returns without action if a send is already in progress. This protects direct calls
            // as well as the command.
            if (IsBusy)
                return;

            IsBusy = true;
            ShareCardViaFaxCommand.ChangeCanExecute();
            // No internet: the user is told, the busy state is undone, and the method exits early
            // without validating the number.
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                await DisplayMessage("Please check your internet connection and try again.", "We're sorry...");
                IsBusy = false;
                ShareCardViaFaxCommand.ChangeCanExecute();
                hud.Dismiss();
                return;
            }
            // An empty number only restyles the entry. A number that fails IsValidPhone also shows
            // the label. In both cases nothing is sent.
            if (string.IsNullOrEmpty(FaxNumber))
            {
                ShowFaxNumberError(false);
            }
            else if (HelperUtils.IsValidPhone(FaxNumber) == false)
            {
                ShowFaxNumberError(true);
            }
            else
            {
                hud.Show(HudMsg, -1, MaskType.Clear);
                // Up to two sends share one correlation id. Ok, or any code other than CertPinning
                // and WafError, ends the loop. Those two codes lead to one more attempt, and the
                // loop ends after the second pass whatever its outcome.
                for (var x = 0; x <= 1; x++)
                {
                    var result = await DataStore.ShareCard(_cardPlanId, FaxNumber, App.SessionId, correlationId);
                    if (result.ResponseCode == DataStoreResponseCode.Ok)
                    {
                        // The number is remembered only after a successful send, so a failed
                        // number never replaces the saved one.
                        Application.Current.Properties[AppConstants.MyLastSharedFax + App.UserName] = FaxNumber;
                        IsUserFaxNumberErrorOcuured = false;
                        hud.Dismiss();
                        await DisplayMessage("Your ID card has successfully been sent to " + FaxNumber + ".", "Success!");
                        await App.Current.MainPage.Navigation.PopModalAsync();
                        break;
                    }
                    else
                    {
                        switch (result.ResponseCode)
                        {
                            case DataStoreResponseCode.CertPinning:
                                // App.CertPinningWarningHasShown is shared app-wide, so this
                                // warning appears at most once per run even if both attempts hit
                                // it.
                                if (!App.CertPinningWarningHasShown)
                                {
                                    await DisplayMessage("Warning. An issue has been detected with your device.The security, performance or reliability of this mobile application may be negatively impacted.", "Security Warning");
                                }
                                App.CertPinningWarningHasShown = true;

                                break;
                            case DataStoreResponseCode.WafError:
                                // HelperUtils.WafMessageFormatter turns the WAF response message
                                // into the title and body that are shown.
                                var wafDisplayMessage = HelperUtils.WafMessageFormatter(result.ResponseMessage, "Something's not working right");
                                await DisplayMessage(wafDisplayMessage.Message, wafDisplayMessage.MessageTitle);
                                break;
                            default :
                                var apiError = HelperUtils.GetApiErrors(result.ApiErrors);
                                // The error log carries the session id, the correlation id, the
                                // response message with the API errors, and the method name.
                                var loggingArgs = new LoggingEventArgs { SessionId = App.SessionId, CorrelationId = correlationId, Message = $"{result.ResponseMessage} API Errors: {apiError}", Method = MethodBase.GetCurrentMethod().Name };
                                _logger.LogError(loggingArgs);
                                await DisplayMessage("We're sorry, but there was an unexpected error.\n\r\n\rPlease try again later.", "Something's not working right");
                                break;
                        }
                        // Only certificate-pinning and WAF results are retried.
                        if (result.ResponseCode != DataStoreResponseCode.CertPinning && result.ResponseCode != DataStoreResponseCode.WafError)
                            break;
                    }
                }
            }
            // Validation failures and finished send attempts all reach this point, which clears
            // the busy flag and dismisses the progress indicator.
            IsBusy = false;
            ShareCardViaFaxCommand.ChangeCanExecute();
            hud.Dismiss();
        }
    }
}
