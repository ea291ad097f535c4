/*
 * Loads the medical ID card details for the member's medical plan and exposes them as bindable
 * properties for the card page. The constructor prepares empty collections and collapsed sections.
 * GetMedicalDetailsCommand, or the retry command from ShowEmptyView, runs
 * ExecuteGetMedicalIdDetailsCommand. On success it fills the front and back responses, up to three
 * claim-address blocks, the logo list, both contact lists and the Group and MemberId values.
 * Failures either show a dialog and retry once, or set the shared error state. The two toggle
 * commands only flip a section's visibility and its caret image.
 */
using JaldeTor.Helpers;
using JaldeTor.Interfaces;
using JaldeTor.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace JaldeTor.ViewModels
{
    /// <summary>
    /// View model for the medical card screen; it holds the page it was built for, so navigation
    /// and dialogs run through that page.
    /// </summary>
    public class MedicalCardViewModel : BaseViewModel
    {
        /// <summary>
        /// Caret image name shown beside the precertification section; kept in step with
        /// _valueIsPrecertiVisible by PrecertiCommand.
        /// </summary>
        string _valuePrecertiArrow;
        /// <summary>
        /// Created once in the constructor and refilled in place, so a view bound to it keeps the
        /// same instance across reloads.
        /// </summary>
        public ObservableCollection<AuthorizationContact> PrecertificationContacts { get; set; }
        public ObservableCollection<HelpfulContact> OthersContacts { get; set; }
        /// <summary>
        /// Holds the logos in display order; it is cleared and rebuilt on each successful load.
        /// </summary>
        public ObservableCollection<Logo> LogoImages { get; set; }
        string _valueOtherNumberArrow;
        bool _valueIsPrecertiVisible;
        bool _valueIsOtherNumberVisible;

        /// <summary>
        /// Visibility of the first claim-submission block; it is set to true only when
        /// SubmitClaimInfo has at least one entry, and nothing here resets it to false.
        /// </summary>
        bool _addressVisible;
        public bool AddressVisible
        {
            get
            {
                return _addressVisible;
            }

            set
            {
                _addressVisible = value;
                SetProperty(ref _addressVisible, value);
            }
        }

        string _valueAddressTitle;
        public string AddressTitle
        {
            get
            {
                return _valueAddressTitle;
            }

            set
            {
                _valueAddressTitle = value;
                SetProperty(ref _valueAddressTitle, value);
            }
        }
        string _valueAddress;
        public string Address
        {
            get
            {
                return _valueAddress;
            }

            set
            {
                _valueAddress = value;
                SetProperty(ref _valueAddress, value);
            }
        }

        bool _address1Visible;
        public bool Address1Visible
        {
            get
            {
                return _address1Visible;
            }

            set
            {
                _address1Visible = value;
                SetProperty(ref _address1Visible, value);
            }
        }

        string _valueAddressTitle1;
        public string AddressTitle1
        {
            get
            {
                return _valueAddressTitle1;
            }

            set
            {
                _valueAddressTitle1 = value;
                SetProperty(ref _valueAddressTitle1, value);
            }
        }
        string _valueAddress1;
        public string Address1
        {
            get
            {
                return _valueAddress1;
            }

            set
            {
                _valueAddress1 = value;
                SetProperty(ref _valueAddress1, value);
            }
        }

        bool _address2Visible;
        public bool Address2Visible
        {
            get
            {
                return _address2Visible;
            }

            set
            {
                _address2Visible = value;
                SetProperty(ref _address2Visible, value);
            }
        }

        string _valueAddressTitle2;
        public string AddressTitle2
        {
            get
            {
                return _valueAddressTitle2;
            }

            set
            {
                _valueAddressTitle2 = value;
                SetProperty(ref _valueAddressTitle2, value);
            }
        }
        string _valueAddress2;
        public string Address2
        {
            get
            {
                return _valueAddress2;
            }

            set
            {
                _valueAddress2 = value;
                SetProperty(ref _valueAddress2, value);
            }
        }

        /// <summary>
        /// Fields behind the header values; _memberId may come from either of two payload fields,
        /// as chosen in ExecuteGetMedicalIdDetailsCommand.
        /// </summary>
        string _memberId;
        string _planId;
        string _planName;
        MedicalResponse _valueMedicalResponse;
        MedicalResponse _valueBackMedicalResponse;

        /// <summary>
        /// Front-side payload; the logos, Group and MemberId are read from it.
        /// </summary>
        public MedicalResponse PayloadMed
        {
            get
            {
                return _valueMedicalResponse;
            }

            set
            {
                _valueMedicalResponse = value;
                SetProperty(ref _valueMedicalResponse, value);
            }
        }

        /// <summary>
        /// Back-side payload; the claim addresses and both contact lists are read from it.
        /// </summary>
        public MedicalResponse BackMedicalResponse
        {
            get
            {
                return _valueBackMedicalResponse;
            }

            set
            {
                _valueBackMedicalResponse = value;
                SetProperty(ref _valueBackMedicalResponse, value);
            }
        }

        public string PrecertiArrow
        {
            get => _valuePrecertiArrow;
            set
            {
                _valuePrecertiArrow = value;
                SetProperty(ref _valuePrecertiArrow, value);
            }
        }
        public string OtherNumberArrow
        {
            get => _valueOtherNumberArrow;
            set
            {
                _valueOtherNumberArrow = value;
                SetProperty(ref _valueOtherNumberArrow, value);
            }
        }
        public bool IsPrecertiVisible
        {
            get => _valueIsPrecertiVisible;
            set
            {
                _valueIsPrecertiVisible = value;
                SetProperty(ref _valueIsPrecertiVisible, value);
            }
        }
        public bool IsOtherNumberVisible
        {
            get => _valueIsOtherNumberVisible;
            set
            {
                _valueIsOtherNumberVisible = value;
                SetProperty(ref _valueIsOtherNumberVisible, value);
            }
        }

        string _group;
        public string Group
        {
            get
            {
                return _group;
            }

            set
            {
                _group = value;
                SetProperty(ref _group, value);
            }
        }

        public string MemberId
        {
            get
            {
                return _memberId;
            }

            set
            {
                _memberId = value;
                SetProperty(ref _memberId, value);
            }
        }
        public string PlanId
        {
            get
            {
                return _planId;
            }

            set
            {
                _planId = value;
                SetProperty(ref _planId, value);
            }
        }

        public string PlanName
        {
            get
            {
                return _planName;
            }

            set
            {
                _planName = value;
                SetProperty(ref _planName, value);
            }
        }

        private readonly ILogging _logger = new Helpers.Logging();
        /// <summary>
        /// Prepares the view model for the given page and flags a load error early when the
        /// dashboard has no member information, before any fetch runs. Both sections start
        /// collapsed, with right-pointing carets.
        /// </summary>
        public MedicalCardViewModel(Page page)
        {
            _page = page;
            // Only MemberInformation is checked here, and it sets the error without stopping
            // construction. The collections below are still created, so bindings never see null
            // lists.
            if (App.DashboardRs.MemberInformation == null)
            {
                IsErrorOccurred = true;
                ErrorMessage = "We apologize for the inconvenience. There was a problem retrieving your member and plan information. Most functionality in the app will not be available until you log out and log in again.";
            }
            PrecertiArrow = "caret_right.png";
            OtherNumberArrow = "caret_right.png";
            IsOtherNumberVisible = false;
            IsPrecertiVisible = false;
            PrecertificationContacts = new ObservableCollection<AuthorizationContact>();
            OthersContacts = new ObservableCollection<HelpfulContact>();
            LogoImages = new ObservableCollection<Logo>();
        }

        readonly Page _page;

        /// <summary>
        /// The getter builds a new Command on every read. Its action flips IsPrecertiVisible and
        /// swaps the caret between right and down, so the image always matches the section state.
        /// </summary>
        public Command PrecertiCommand
        {
            get
            {
                return new Command(() =>
                {
                    if (IsPrecertiVisible)
                    {
                        PrecertiArrow = "caret_right.png";
                        IsPrecertiVisible = false;
                    }
                    else
                    {
                        PrecertiArrow = "caret_down.png";
                        IsPrecertiVisible = true;
                    }
                });
            }
        }

        /// <summary>
        /// Same toggle as PrecertiCommand, for the other-numbers section and its caret.
        /// </summary>
        public Command OtherNumberCommand
        {
            get
            {
                return new Command(() =>
                {
                    if (IsOtherNumberVisible)
                    {
                        OtherNumberArrow = "caret_right.png";
                        IsOtherNumberVisible = false;
                    }
                    else
                    {
                        OtherNumberArrow = "caret_down.png";
                        IsOtherNumberVisible = true;
                    }
                });
            }
        }

        /// <summary>
        /// The command parameter is cast with "as", so a non-string parameter reaches
        /// OnViewShareCard as null.
        /// </summary>
        public ICommand ViewShareCardCommand => new Command(planId => OnViewShareCard(planId as string));

        /// <summary>
        /// Async void, because it is run from a command handler; it opens CardListPage modally on
        /// the stored page.
        /// </summary>
        private async void OnViewShareCard(string planId)
        {
            await _page.Navigation.PushModalAsync(new CardListPage(planId));
        }

        Command _getMedicalDetailsCommand;

        /// <summary>
        /// Cached after first use. Its can-execute check is !IsBusy, so the command reports itself
        /// disabled while a load is running.
        /// </summary>
        public Command GetMedicalDetailsCommand =>
            _getMedicalDetailsCommand ?? (_getMedicalDetailsCommand = new Command(async () => await ExecuteGetMedicalIdDetailsCommand(), () => !IsBusy));

        /// <summary>
        /// Fetches the card details for App.DashboardRs.MedicalPlan.PlanId and maps the result into
        /// the bindable properties. It makes at most two attempts, and a second attempt happens
        /// only after a WafError or CertPinning response.
        /// </summary>
        public async Task ExecuteGetMedicalIdDetailsCommand()
        {
            IHud _hud = DependencyService.Get<IHud>();

            // One correlation id is shared by both attempts, so logged failures from a retry can
            // be tied to the same request.
            var correlationId = Guid.NewGuid();
            // A re-entrant call while a load is running returns at once and leaves the running
            // load in control of IsBusy.
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;

            // Any earlier error is cleared before the new attempt, so a stale message does not
            // stay on screen after a retry.
            IsErrorOccurred = false;

            // With no medical plan or plan id there is nothing to fetch, so the method returns
            // quietly with no error message.
            if (App.DashboardRs.MedicalPlan?.PlanId == null)
            {
                IsBusy = false;
                return;
            }
            // Runs i = 0 and i = 1, so there are at most two requests; each branch below ends the
            // loop explicitly.
            for (var i = 0; i <= 1; i++)
            {
                // Connectivity is checked before each attempt, so losing the network between
                // attempts also ends the method with the dialog.
                if (!(Connectivity.NetworkAccess == NetworkAccess.Internet))
                {
                    await DisplayMessage("Please check your internet connection and try again.", "We're sorry...", "OK");
                    IsBusy = false;
                    return;
                }
                _hud.Show(HudMsg);
                var result = await DataStore.GetCardDetailMedical(App.DashboardRs.MedicalPlan.PlanId, App.SessionId, correlationId);
                _hud.Dismiss();
                if (result.ResponseCode == DataStoreResponseCode.Ok)
                {
                    // The code expects both FrontResponse and BackResponse to be present on an Ok
                    // result.
                    PayloadMed = result.Payload.FrontResponse.MedicalResponse;
                    BackMedicalResponse = result.Payload.BackResponse.MedicalResponse;

                    PlanId = App.DashboardRs.MedicalPlan.PlanId;
                    PlanName = App.DashboardRs.MedicalPlan.PlanName;

                    // Entries map by index to three fixed blocks. Entry 1 uses
                    // backAddress3/backAddress4, while entries 0 and 2 use
                    // backAddress1/backAddress2. Example: Length 2 fills Address and Address1 and
                    // leaves Address2 and its visibility as they were.
                    if (BackMedicalResponse.SubmitClaimInfo != null)
                    {
                        if (BackMedicalResponse.SubmitClaimInfo.Length > 0)
                        {
                            AddressVisible = true;
                            AddressTitle = BackMedicalResponse.SubmitClaimInfo[0]["header"];
                            // Each block has four lines, in this order: ediNumber, name and the
                            // two address parts, joined with the platform newline.
                            Address = BackMedicalResponse.SubmitClaimInfo[0]["ediNumber"] + Environment.NewLine
                                + BackMedicalResponse.SubmitClaimInfo[0]["name"] + Environment.NewLine
                            + BackMedicalResponse.SubmitClaimInfo[0]["backAddress1"] + Environment.NewLine
                            + BackMedicalResponse.SubmitClaimInfo[0]["backAddress2"];
                        }

                        if (BackMedicalResponse.SubmitClaimInfo.Length > 1)
                        {
                            Address1Visible = true;
                            AddressTitle1 = BackMedicalResponse.SubmitClaimInfo[1]["header"];
                            Address1 = BackMedicalResponse.SubmitClaimInfo[1]["ediNumber"] + Environment.NewLine
                            + BackMedicalResponse.SubmitClaimInfo[1]["name"] + Environment.NewLine
                            + BackMedicalResponse.SubmitClaimInfo[1]["backAddress3"] + Environment.NewLine
                            + BackMedicalResponse.SubmitClaimInfo[1]["backAddress4"];
                        }

                        if (BackMedicalResponse.SubmitClaimInfo.Length > 2)
                        {
                            Address2Visible = true;
                            AddressTitle2 = BackMedicalResponse.SubmitClaimInfo[2]["header"];
                            Address2 = BackMedicalResponse.SubmitClaimInfo[2]["ediNumber"] + Environment.NewLine
                            + BackMedicalResponse.SubmitClaimInfo[2]["name"] + Environment.NewLine
                            + BackMedicalResponse.SubmitClaimInfo[2]["backAddress1"] + Environment.NewLine
                            + BackMedicalResponse.SubmitClaimInfo[2]["backAddress2"];
                        }
                    }
                    // The list is cleared first so that repeated loads do not pile up logos. The
                    // order added is CdNetworkLogo, UhcLogo, each NetworkLogoList entry, then
                    // CvsLogo, and empty strings are skipped.
                    LogoImages.Clear();
                    if (!string.IsNullOrEmpty(PayloadMed.CdNetworkLogo))
                    {
                        LogoImages.Add(new Logo() { LogoImage = ImageUtilities.Base64toImageSource(PayloadMed.CdNetworkLogo) });
                    }
                    if (!string.IsNullOrEmpty(PayloadMed.UhcLogo))
                    {
                        LogoImages.Add(new Logo() { LogoImage = ImageUtilities.Base64toImageSource(PayloadMed.UhcLogo) });
                    }

                    if (PayloadMed.NetworkLogoList != null && PayloadMed.NetworkLogoList.Length > 0)
                    {
                        foreach (var logo in PayloadMed.NetworkLogoList)
                        {
                            LogoImages.Add(new Logo() { LogoImage = ImageUtilities.Base64toImageSource(logo) });
                        }
                    }

                    if (!string.IsNullOrEmpty(PayloadMed.CvsLogo))
                    {
                        LogoImages.Add(new Logo() { LogoImage = ImageUtilities.Base64toImageSource(PayloadMed.CvsLogo) });
                    }
                    // Both calls refill their collections from the back response. Each expects a
                    // non-null list, because iterating over null throws.
                    DisplayAuthorizationContactList(BackMedicalResponse.Contacts.AuthorizationContact);
                    DisplayHelpfulContactList(BackMedicalResponse.Contacts.HelpfulContact);
                    // Group is preferred unless it is blank. Example: Group " " and UhcGroup "G1"
                    // gives "G1".
                    Group = string.IsNullOrWhiteSpace(PayloadMed.Group) ? PayloadMed.UhcGroup : PayloadMed.Group;
                    // The opposite preference: UhcId wins unless it is blank, and then MemberId is
                    // used.
                    MemberId = string.IsNullOrWhiteSpace(PayloadMed.UhcId) ? PayloadMed.MemberId : PayloadMed.UhcId;

                    IsBusy = false;
                    _hud.Dismiss();
                    break;
                }
                else
                {
                    switch (result.ResponseCode)
                    {
                        case DataStoreResponseCode.CertPinning:
                            // The warning is shown at most once per app run through the static
                            // flag, but a CertPinning result still leads to the second attempt.
                            if (!App.CertPinningWarningHasShown)
                            {
                                await DisplayMessage("Warning. An issue has been detected with your device.The security, performance or reliability of this mobile application may be negatively impacted.", "Security Warning", "OK");
                            }

                            App.CertPinningWarningHasShown = true;

                            break;
                        case DataStoreResponseCode.WafError:
                            var wafDisplayMessage = HelperUtils.WafMessageFormatter(result.ResponseMessage, "Something's not working right");
                            await DisplayMessage(wafDisplayMessage.Message, wafDisplayMessage.MessageTitle, "OK");
                            break;
                        default:
                            // Unexpected failures are logged with the session and correlation ids,
                            // and the error state is set for the view; no dialog is shown for
                            // them.
                            var apiError = HelperUtils.GetApiErrors(result.ApiErrors);
                            var loggingArgs = new LoggingEventArgs
                            {
                                SessionId = App.SessionId,
                                CorrelationId = correlationId,
                                Message = result.ResponseMessage + " API Errors: " + apiError,
                                Method = MethodBase.GetCurrentMethod().Name
                            };
                            IsErrorOccurred = true;
                            ErrorMessage = "We apologize for the inconvenience. There was a problem retrieving your member and plan information. Most functionality in the app will not be available until you log out and log in again.";
                            _logger.LogError(loggingArgs);
                            break;
                    }
                    // Only WafError and CertPinning fall through to the second pass. Any other
                    // failure ends the loop after a single attempt.
                    if (result.ResponseCode != DataStoreResponseCode.WafError && result.ResponseCode != DataStoreResponseCode.CertPinning)
                    {
                        break;
                    }
                }
            }
            // Reached after every loop exit, so IsBusy is cleared on success, on failure and after
            // two retried attempts.
            IsBusy = false;
        }

        /// <summary>
        /// Replaces the precertification contacts in place, so the bound collection instance stays
        /// the same.
        /// </summary>
        private void DisplayAuthorizationContactList(List<AuthorizationContact> contacts)
        {
            if (PrecertificationContacts.Any())
            {
                PrecertificationContacts.Clear();
            }

            foreach (var c in contacts)
            {
                PrecertificationContacts.Add(c);
            }
        }

        private void DisplayHelpfulContactList(List<HelpfulContact> contacts)
        {
            if (OthersContacts.Any())
            {
                OthersContacts.Clear();
            }

            foreach (var c in contacts)
            {
                OthersContacts.Add(c);
            }
        }

        /// <summary>
        /// Puts the view into an empty-data error state. ErrorCommand is wired to a command that
        /// reloads the details, while IsRetryVisible is set to false.
        /// </summary>
        public void ShowEmptyView()
        {
            IsErrorOccurred = true;
            ErrorMessage = "No data found";
            ErrorCommand = ExecuteMedicalCardDetailsCommand();
            IsRetryVisible = false;
        }

        /// <summary>
        /// Each call returns a new Command that runs the full load, IsBusy guard included.
        /// </summary>
        public Command ExecuteMedicalCardDetailsCommand()
        {
            return new Command(async () =>
            {
                await ExecuteGetMedicalIdDetailsCommand();
            });
        }
    }
}
