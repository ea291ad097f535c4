/*
 * Shows the member's dental ID cards: LoadCards resets the section flags, then
 * ExecuteGetDentalIdDetailsCommand walks App.DashboardRs.DentalPlans and fetches each plan's card
 * from DataStore. A successful reply fills one of two card slots, chosen by plan id: the DP/SP
 * slot (front and back payloads, CdPlus id and name, two logos) or the FD/SD slot (Fedvip id,
 * name, payloads and logos). The bindable properties, the IsBusy flag, the progress HUD and the
 * error fields are shared between that fetch and the commands. The commands toggle the two
 * collapsible sections, dial numbers, open links and push the share-card page. When there are no
 * plans, ShowEmptyView replaces the cards with an error view that can re-run the fetch.
 */
using JaldeTor.Helpers;
using JaldeTor.Models;
using JaldeTor.Views;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace JaldeTor.ViewModels
{
    public class DentalCardViewModel : BaseViewModel
    {
        readonly Page _page;
        bool _fedvipPlanVisibility;
        bool _cdpPlanVisibility;
        bool _fedvipPlanHeaderVisibility;
        bool _cdpPlanHeaderVisibility;
        string _fedvipPlanArrow;
        string _cdpPlanArrow;
        string _cdPlusPlanId;
        string _fedvipPlanId;
        /// <summary>
        /// Card payloads for the FD/SD plan slot; the two Dp fields below hold the DP/SP slot.
        /// </summary>
        DentalResponse _frontdDentalPayload;
        DentalResponse _backdDentalPayload;
        DentalResponse _frontdDentalDpPayload;
        DentalResponse _backdDentalDpPayload;

        //FD/CD
        bool _fdCdLogoIsVisible;
        /// <summary>
        /// Logo images stay as they were when a later fetch hides them; only the IsVisible flags
        /// are cleared.
        /// </summary>
        ImageSource _fdCdLogo;
        bool _fdCignaLogoIsVisible;
        ImageSource _fdCignaLogo;

        //DP/CD
        bool _dpCdLogoIsVisible;
        ImageSource _dpCdLogo;
        bool _dpCignaLogoIsVisible;
        ImageSource _dpCignaLogo;

        
        public bool FdCdLogoIsVisible
        {
            get { return _fdCdLogoIsVisible; }
            set
            {
                _fdCdLogoIsVisible = value;
                SetProperty(ref _fdCdLogoIsVisible, value);
            }
        }

        public ImageSource FdCdLogoImg
        {
            get { return _fdCdLogo; }
            set
            {
                _fdCdLogo = value;
                SetProperty(ref _fdCdLogo, value);
            }
        }


        public bool FdCignaLogoIsVisible
        {
            get { return _fdCignaLogoIsVisible; }
            set
            {
                _fdCignaLogoIsVisible = value;
                SetProperty(ref _fdCignaLogoIsVisible, value);
            }
        }


        public ImageSource FdCignaLogoImg
        {
            get { return _fdCignaLogo; }
            set
            {
                _fdCignaLogo = value;
                SetProperty(ref _fdCignaLogo, value);
            }
        }

        public bool DpCdLogoIsVisible
        {
            get { return _dpCdLogoIsVisible; }
            set
            {
                _dpCdLogoIsVisible = value;
                SetProperty(ref _dpCdLogoIsVisible, value);
            }
        }

        public ImageSource DpCdLogoImg
        {
            get { return _dpCdLogo; }
            set
            {
                _dpCdLogo = value;
                SetProperty(ref _dpCdLogo, value);
            }
        }


        public bool DpCignaLogoIsVisible
        {
            get { return _dpCignaLogoIsVisible; }
            set
            {
                _dpCignaLogoIsVisible = value;
                SetProperty(ref _dpCignaLogoIsVisible, value);
            }
        }


        public ImageSource DpCignaLogoImg
        {
            get { return _dpCignaLogo; }
            set
            {
                _dpCignaLogo = value;
                SetProperty(ref _dpCignaLogo, value);
            }
        }

        public bool FedvipPlanHeaderVisibility
        {
            get { return _fedvipPlanHeaderVisibility; }
            set { _fedvipPlanHeaderVisibility = value; SetProperty(ref _fedvipPlanHeaderVisibility, value); }
        }

        public bool CdpPlanHeaderVisibility
        {
            get { return _cdpPlanHeaderVisibility; }
            set { _cdpPlanHeaderVisibility = value; SetProperty(ref _cdpPlanHeaderVisibility, value); }
        }

        public DentalResponse FrontDentalPayload
        {
            get { return _frontdDentalPayload; }
            set { _frontdDentalPayload = value; SetProperty(ref _frontdDentalPayload, value); }
        }

        public DentalResponse BackDentalPayload
        {
            get { return _backdDentalPayload; }
            set { _backdDentalPayload = value; SetProperty(ref _backdDentalPayload, value); }
        }

        public DentalResponse FrontDentalDpPayload
        {
            get { return _frontdDentalDpPayload; }
            set { _frontdDentalDpPayload = value; SetProperty(ref _frontdDentalDpPayload, value); }
        }

        public DentalResponse BackDentalDpPayload
        {
            get { return _backdDentalDpPayload; }
            set { _backdDentalDpPayload = value; SetProperty(ref _backdDentalDpPayload, value); }
        }

        public bool FedvipPlanVisibility
        {
            get { return _fedvipPlanVisibility; }
            set { _fedvipPlanVisibility = value; SetProperty(ref _fedvipPlanVisibility, value); }
        }

        public string FedvipPlanArrow
        {
            get { return _fedvipPlanArrow; }
            set { _fedvipPlanArrow = value; SetProperty(ref _fedvipPlanArrow, value); }
        }

        public string CdpPlanArrow
        {
            get { return _cdpPlanArrow; }
            set { _cdpPlanArrow = value; SetProperty(ref _cdpPlanArrow, value); }
        }

        public bool CdpPlanVisibility
        {
            get { return _cdpPlanVisibility; }
            set { _cdpPlanVisibility = value; SetProperty(ref _cdpPlanVisibility, value); }
        }

        public string CdPlusPlanId
        {
            get { return _cdPlusPlanId; }
            set { _cdPlusPlanId = value; SetProperty(ref _cdPlusPlanId, value); }
        }

        /// <summary>
        /// The carousel shows this view model's cards as its one item.
        /// </summary>
        public DentalCardViewModel[] DentalCarouselModel { get; set; }

        public int ShowFedvipCarouselIndex { get; set; }

        /// <summary>
        /// Starts at -1 and is never changed in this class.
        /// </summary>
        public double CarouselHeight { get; set; } = -1;

        public string FedvipPlanId
        {
            get { return _fedvipPlanId; }
            set { _fedvipPlanId = value; SetProperty(ref _fedvipPlanId, value); }
        }

        string _fedvipPlanName;
        public string FedvipPlanName
        {
            get { return _fedvipPlanName; }
            set { _fedvipPlanName = value; SetProperty(ref _fedvipPlanName, value); }
        }

        string _cdPlusPlanName;
        public string CdPlusPlanName
        {
            get { return _cdPlusPlanName; }
            set { _cdPlusPlanName = value; SetProperty(ref _cdPlusPlanName, value); }
        }


        private readonly ILogging _logger = new Logging();

        /// <summary>
        /// Sets an error message at once when the dashboard has no member information; the fetch
        /// itself runs later, through LoadCards.
        /// </summary>
        public DentalCardViewModel(Page page)
        {
            _page = page;

            if (App.DashboardRs.MemberInformation == null)
            {
                IsErrorOccurred = true;
                ErrorMessage = "We apologize for the inconvenience. There was a problem retrieving your member and plan information. Most functionality in the app will not be available until you log out and log in again.";
            }

            // Arrows start as CaretDown while both sections start hidden, so the arrow disagrees
            // with visibility until a toggle or a successful fetch sets both.
            FedvipPlanArrow = AppConstants.CaretDown;
            CdpPlanArrow = AppConstants.CaretDown;
            FedvipPlanVisibility = false;
            FedvipPlanHeaderVisibility = false;
            CdpPlanVisibility = false;
            CdpPlanHeaderVisibility = false;
            DentalCarouselModel = new[] { this };
        }


        /// <summary>
        /// Each read builds a new Command; the parameter is the plan id, and a parameter that is
        /// not a string reaches CardListPage as null.
        /// </summary>
        public Command ViewShareCardCommand
        {
            get
            {
                return new Command(async (planId) =>
                {
                    await _page.Navigation.PushModalAsync(new CardListPage(planId as string));
                });
            }
        }

        /// <summary>
        /// Dialing runs on the main thread and happens only when the device reports it can place
        /// calls; the analytics event name is the phone number itself.
        /// </summary>
        public Command PhoneNumberCommand
        {
            get
            {
                return new Command((phoneNumber) =>
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        var phoneDialer = Plugin.Messaging.CrossMessaging.Current.PhoneDialer;
                        if (phoneDialer.CanMakePhoneCall)
                        {
                            Microsoft.AppCenter.Analytics.Analytics.TrackEvent(phoneNumber as string);
                            phoneDialer.MakePhoneCall(phoneNumber as string, phoneNumber as string);
                        }
                    });
                });
            }
        }

        /// <summary>
        /// The parameter is cast with "as string", so a non-string URL is passed on as null.
        /// </summary>
        public Command OpenWebCommand =>
            new Command(async (webUrl) =>
            {
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("DentalCardWebLink");
                await OpenBrowserWithAlertAsync(webUrl as string);
            });

        /// <summary>
        /// Toggles the FD/SD section: when visible it hides the section and shows CaretRight; when
        /// hidden it shows the section and CaretDown.
        /// </summary>
        public Command FedvipPlanCommand
        {
            get
            {
                return new Command(() =>
                {
                    if (FedvipPlanVisibility)
                    {
                        FedvipPlanArrow = AppConstants.CaretRight;
                        FedvipPlanVisibility = false;
                    }
                    else
                    {
                        FedvipPlanArrow = AppConstants.CaretDown;
                        FedvipPlanVisibility = true;
                    }
                });
            }
        }

        /// <summary>
        /// Same toggle as FedvipPlanCommand, applied to the DP/SP section.
        /// </summary>
        public Command CdpPlanCommand
        {
            get
            {
                return new Command(() =>
                {
                    if (CdpPlanVisibility)
                    {
                        CdpPlanArrow = AppConstants.CaretRight;
                        CdpPlanVisibility = false;
                    }
                    else
                    {
                        CdpPlanArrow = AppConstants.CaretDown;
                        CdpPlanVisibility = true;
                    }
                });
            }
        }

        /// <summary>
        /// Fetches card details for every dental plan and fills the matching slot. Each plan gets
        /// up to two attempts (i = 0 and 1), and one correlation id is shared by every request in a
        /// run. DentalPlans is read directly here, so callers must make sure it is not null;
        /// LoadCards does this check.
        /// </summary>
        public async Task ExecuteGetDentalIdDetailsCommand()
        {
            var correlationId = Guid.NewGuid();
            var hud = DependencyService.Get<Interfaces.IHud>();

            // A second call while one is in flight returns at once without doing anything.
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;
            IsErrorOccurred = false;

            // With no internet the HUD is never shown; Dismiss is still called and IsBusy is
            // cleared so a later call can run.
            if (Xamarin.Essentials.Connectivity.NetworkAccess != Xamarin.Essentials.NetworkAccess.Internet)
            {
                await DisplayMessage("Please check your internet connection and try again.", "We're sorry...", "OK");
                IsBusy = false;
                hud.Dismiss();
                return;
            }

            hud.Show(HudMsg, maskType: Interfaces.MaskType.Clear);

            foreach (var dPlan in App.DashboardRs.DentalPlans)
            {
                for (var i = 0; i <= 1; i++)
                {
                    var result = await DataStore.GetCardDetailDental(dPlan.PlanId, App.SessionId, correlationId);

                    // Each Ok branch ends with break, so a successful reply ends the attempts for
                    // that plan, even when its id matches neither slot.
                    if (result.ResponseCode == DataStoreResponseCode.Ok)
                    {
                        // String.Contains is a substring test: "DP" and "SP" match, but so does
                        // any fragment such as "P" or "". This test runs first, so an id that
                        // would also fit "FD, SD" (for example "D") lands in the DP/SP slot.
                        if ("DP, SP".Contains(dPlan.PlanId))
                        {
                            FrontDentalDpPayload = result.Payload.FrontResponse.DentalResponse;

                            BackDentalDpPayload = result.Payload.BackResponse.DentalResponse;

                            CdPlusPlanId = dPlan.PlanId;

                            CdPlusPlanName = dPlan.PlanName;

                            // Showing the section and its header here overrides the false values
                            // LoadCards set before the fetch.
                            CdpPlanVisibility = true;

                            CdpPlanHeaderVisibility = true;

                            // doing this is needed in case user is CD/CIGNA only, if CD or Cigna not set up we should just hide image
                            if (!string.IsNullOrEmpty(FrontDentalDpPayload.CdLogo))
                            {
                                DpCdLogoImg = Helpers.ImageUtilities.Base64toImageSource(FrontDentalDpPayload.CdLogo);
                                DpCdLogoIsVisible = true;
                            }
                            else
                            {
                                DpCdLogoIsVisible = false;
                            }

                            if (!string.IsNullOrEmpty(FrontDentalDpPayload.CignaLogo))
                            {
                                DpCignaLogoImg = Helpers.ImageUtilities.Base64toImageSource(FrontDentalDpPayload.CignaLogo);
                                DpCignaLogoIsVisible = true;
                            }
                            else
                            {
                                DpCignaLogoIsVisible = false;
                            }

                            break;
                        }
                        else if ("FD, SD".Contains(dPlan.PlanId))
                        {
                            FrontDentalPayload = result.Payload.FrontResponse.DentalFederalResponse;

                            BackDentalPayload = result.Payload.BackResponse.DentalFederalResponse;

                            FedvipPlanId = dPlan.PlanId;

                            FedvipPlanName = dPlan.PlanName;

                            FedvipPlanVisibility = true;

                            FedvipPlanHeaderVisibility = true;

                            // doing this is needed in case user is CD/CIGNA only, if CD or Cigna not set up we should just hide image
                            if (!string.IsNullOrEmpty(FrontDentalPayload.CdLogo))
                            { 
                                FdCdLogoImg = Helpers.ImageUtilities.Base64toImageSource(FrontDentalPayload.CdLogo);
                                FdCdLogoIsVisible = true;
                            }
                            else
                            {
                                FdCdLogoIsVisible = false;
                            }

                            if (!string.IsNullOrEmpty(FrontDentalPayload.CignaLogo))
                            {
                                FdCignaLogoImg = Helpers.ImageUtilities.Base64toImageSource(FrontDentalPayload.CignaLogo);
                                FdCignaLogoIsVisible = true;
                            }
                            else
                            {
                                FdCignaLogoIsVisible = false;
                            }

                            break;
                        }
                        else
                        {
                            // A successful reply for an unrecognised plan id is ignored and fills
                            // no slot.
                            break;
                        }
                    }
                    else
                    {
                        // The certificate-pinning warning is shown at most once while
                        // App.CertPinningWarningHasShown stays true. There is no break, so the
                        // loop makes the second attempt.
                        if (result.ResponseCode == DataStoreResponseCode.CertPinning)
                        {
                            if (!App.CertPinningWarningHasShown)
                            {
                                await DisplayMessage("Warning. An issue has been detected with your device.The security, performance or reliability of this mobile application may be negatively impacted.", "Security Warning", "OK");
                            }

                            App.CertPinningWarningHasShown = true;
                        }
                        else if (result.ResponseCode == DataStoreResponseCode.WafError)
                        {
                            var wafDisplayMessage = HelperUtils.WafMessageFormatter(result.ResponseMessage, "Something's not working right");
                            await DisplayMessage(wafDisplayMessage.Message, wafDisplayMessage.MessageTitle, "OK");
                        }
                        else
                        {
                            // Any other failure is logged with the session and correlation ids,
                            // sets the shared error message and stops the attempts for this plan.
                            // The loop then moves on to the next plan.
                            var apiError = HelperUtils.GetApiErrors(result.ApiErrors);
                            var loggingArgs = new LoggingEventArgs
                            {
                                SessionId = App.SessionId,
                                CorrelationId = correlationId,
                                Message = result.ResponseMessage + " API Errors: " + apiError,
                                Method = System.Reflection.MethodBase.GetCurrentMethod().Name
                            };

                            IsErrorOccurred = true;
                            ErrorMessage = "We apologize for the inconvenience. There was a problem retrieving your member and plan information. Most functionality in the app will not be available until you log out and log in again.";
                            _logger.LogError(loggingArgs);

                            break;
                        }
                    }
                }
            }

            // Reached after every plan is processed, whatever the outcomes, so the busy flag and
            // HUD are always cleared at the end of a run that passed the connectivity check.
            IsBusy = false;
            hud.Dismiss();
        }



        /// <summary>
        /// The error view's command re-runs the full fetch, but the retry button is hidden.
        /// </summary>
        public void ShowEmptyView()
        {
            IsErrorOccurred = true;
            ErrorMessage = "No data found";
            ErrorCommand = ExecuteDentalCardDetailsCommand();
            IsRetryVisible = false;
        }

        /// <summary>
        /// Builds a fresh Command each call; the command awaits the fetch, so the IsBusy guard
        /// still blocks overlapping runs.
        /// </summary>
        public Command ExecuteDentalCardDetailsCommand()
        {
            return new Command(async () => await ExecuteGetDentalIdDetailsCommand());
        }

        /// <summary>
        /// async void: exceptions from the fetch are not observed by the caller. The four flags are
        /// cleared first, so only plans returned in this run show their sections.
        /// </summary>
        public async void LoadCards()
        {
            if (App.DashboardRs.DentalPlans != null && App.DashboardRs.DentalPlans.Any())
            {
                FedvipPlanVisibility = false;
                FedvipPlanHeaderVisibility = false;
                CdpPlanVisibility = false;
                CdpPlanHeaderVisibility = false;

                await ExecuteGetDentalIdDetailsCommand();
            }
            else
            {
                ShowEmptyView();
                CdpPlanVisibility = false;
                FedvipPlanVisibility = false;
            }
        }
    }
}
