/*
 * Presents one claim. The constructor takes the claim and the page showing it, copies the claim
 * number, and maps the plan id to a "Medical" or "Dental" label. GetClaimDetail then loads details
 * by claim number, retrying once after CertPinning or WafError. It fills the bound fields along
 * with the EOB link, the call-to-action text and the section height. ShowEobCommand passes the
 * link to a new ClaimEobViewModel, which downloads and shows the document, and PhoneNumberCommand
 * opens the dialer.
 */
using System;
using System.Reflection;
using System.Windows.Input;
using Microsoft.AppCenter.Analytics;
using JaldeTor.Helpers;
using JaldeTor.Interfaces;
using JaldeTor.Models;
using Plugin.Messaging;
using Xamarin.Forms;

namespace JaldeTor.ViewModels
{
    /// <summary>
    /// The view model presenting a claim detail.
    /// </summary>
    /// <seealso cref="JaldeTor.ViewModels.BaseViewModel" />
    class ClaimDetailViewModel : BaseViewModel
    {
        /// <summary>
        /// Heights for the EOB row, applied by GetClaimDetail: full when a link exists, nearly
        /// collapsed when it does not.
        /// </summary>
        private const double EobSectionHeightFull = 48d;
        private const double EobSectionHeightCondensed = 2d;
        
        private string _eobLink;
        public string EobLink
        {
            get => _eobLink;
            set => SetProperty(ref _eobLink, value);
        }

        private string _claimNumber;
        public string ClaimNumber
        {
            get => _claimNumber;
            set => SetProperty(ref _claimNumber, value);
        }

        private readonly BasePage _detailPage;

        private string _memberFullName;
        public string MemberFullName
        {
	        get => _memberFullName;
	        set => SetProperty(ref _memberFullName, value);
        }

        private string _claimStatus;
        /// <summary>
        /// Gets or sets the claim status.
        /// </summary>
        public string ClaimStatus
        {
	        get => _claimStatus;
	        set => SetProperty(ref _claimStatus, value);
        }

        private decimal? _totalAmountOwed;
        /// <summary>
        /// Gets or sets the total amount owed.
        /// </summary>
        public decimal? TotalAmountOwed
        {
	        get => _totalAmountOwed;
	        set => SetProperty(ref _totalAmountOwed, value);
        }

        private bool _eob;
        public bool Eob
        {
	        get => _eob;
	        set => SetProperty(ref _eob, value);
        }

        private DateTime _dateOfService;
        /// <summary>
        /// Gets or sets the date of service of the claim.
        /// </summary>
        public DateTime DateOfService
        {
	        get => _dateOfService;
	        set => SetProperty(ref _dateOfService, value);
        }

        private string _providerName;
        /// <summary>
        /// Gets or sets the name of the provider.
        /// </summary>
        public string ProviderName
        {
	        get => _providerName;
	        set => SetProperty(ref _providerName, value);
        }

        private decimal? _totalAmountBilled;
        /// <summary>
        /// Gets or sets the total amount billed.
        /// </summary>
        public decimal? TotalAmountBilled
        {
	        get => _totalAmountBilled;
	        set => SetProperty(ref _totalAmountBilled, value);
        }

        private decimal? _totalAmountPaid;
        /// <summary>
        /// Gets or sets the total amount paid.
        /// </summary>
        public decimal? TotalAmountPaid
        {
	        get => _totalAmountPaid;
	        set => SetProperty(ref _totalAmountPaid, value);
        }

        private string _planType;
        /// <summary>
        /// Gets or sets the type of the plan.
        /// </summary>
        public string PlanType
        {
	        get => _planType;
	        set
	        {
		        // Any value not found in AppConstants.MedicalPlanTypes becomes "Dental". The
		        // stored value is always one of the two labels, never the raw input.
		        var planType = AppConstants.MedicalPlanTypes.Contains(value) ? "Medical" : "Dental";
		        SetProperty(ref _planType, planType);
	        }
        }

        private Claim _claim;
        private readonly ILogging _logger = new Logging();

        private bool _eobIconVisible;
        public bool EobIconVisible
        {
	        get => _eobIconVisible;
	        set => SetProperty(ref _eobIconVisible, value);
        }

        private string _eobCta;
        public string EobCta
        {
	        get => _eobCta;
	        set => SetProperty(ref _eobCta, value);
        }

        private double _eobSectionHeight;
        public double EobSectionHeight
        {
	        get => _eobSectionHeight;
	        set => SetProperty(ref _eobSectionHeight, value);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClaimDetailViewModel"/> class.
        /// </summary>
        /// <param name="detailPage"></param>
        /// <param name="claim">The claim.</param>
        public ClaimDetailViewModel(BasePage detailPage, Claim claim)
        {
            // _claim is assigned before ClaimNumber is read from it, and a null claim throws at
            // this point.
            _claim = claim;
            ClaimNumber = _claim.ClaimNumber;
            _detailPage = detailPage;
            // The plan id passes through the PlanType setter, which replaces it with the label.
            PlanType = claim.PlanId;
        }

        public string CustomerServiceNumber => "(800) 555-0100";

        public async void GetClaimDetail()
        {
            // Because this is async void, callers cannot await it. The HUD is shown once before
            // the loop and dismissed once after it, covering both attempts.
            var hud = DependencyService.Get<IHud>();
            var correlationId = Guid.NewGuid();

            hud.Show(null, -1, MaskType.Clear);
            // At most two attempts are made. Only CertPinning and WafError responses loop again,
            // while success or any other code leaves the loop.
            for (var tries = 0; tries <= 1; tries++)
            {
                // The claim number stored at construction is the lookup key, and the same
                // correlation id goes with both attempts.
                var claimDetail = await DataStore.GetClaimDetail(ClaimNumber, App.SessionId, correlationId);

                if (claimDetail.ResponseCode == DataStoreResponseCode.Ok)
                {
                    ProviderName = claimDetail.Payload.ProviderName;
                    ClaimStatus = claimDetail.Payload.ClaimStatus;
                    MemberFullName = claimDetail.Payload.MemberFullName;
                    DateOfService = claimDetail.Payload.DateOfService;
                    TotalAmountBilled = claimDetail.Payload.TotalAmountBilled;
                    TotalAmountPaid = claimDetail.Payload.TotalAmountPaid;
                    TotalAmountOwed = claimDetail.Payload.TotalAmountOwed;
                    EobLink = claimDetail.Payload.EobLink;
                    // A non-empty link gives the CTA text. Otherwise the CTA is a single
                    // non-breaking space (char 160), not an empty string. A null link makes
                    // ?.Length null and null > 0 false, so null and empty links take the same
                    // branch.
                    EobCta = claimDetail.Payload.EobLink?.Length > 0 ? "View Explanation of Benefits (EOB)" : Convert.ToChar(160).ToString();

                    if (claimDetail.Payload.EobLink?.Length > 0)
                    {
                        EobIconVisible = true;
                        EobSectionHeight = EobSectionHeightFull;
                    }
                    else
                    {
                        EobIconVisible = false;
                        EobSectionHeight = EobSectionHeightCondensed;
                    }
                    
                    break; // Success!
                }

                switch (claimDetail.ResponseCode)
                {
                    case DataStoreResponseCode.CertPinning:
                        // This uses the same App-wide once-only flag as the other loaders.
                        if (!App.CertPinningWarningHasShown)
                        {
                            await DisplayMessage("Warning. An issue has been detected with your device.The security, performance or reliability of this mobile application may be negatively impacted.",
                                "Security Warning", "OK");
                        }
                        App.CertPinningWarningHasShown = true;
                        break;
                    case DataStoreResponseCode.WafError:
                        var wafDisplayMessage = HelperUtils.WafMessageFormatter(claimDetail.ResponseMessage, "Something's not working right");
                        await DisplayMessage(wafDisplayMessage.Message, wafDisplayMessage.MessageTitle, "OK");
                        break;
                    default:
	                    var apiError = HelperUtils.GetApiErrors(claimDetail.ApiErrors);
	                    var loggingArgs = new LoggingEventArgs
	                    {
		                    SessionId = App.SessionId, 
		                    CorrelationId = correlationId, 
		                    Message = $"{claimDetail.ResponseMessage} API Errors: {apiError}",
		                    Method = nameof(GetClaimDetail)
	                    };
	                    _logger.LogError(loggingArgs);
                        // Unlike the card loader, no error state is set here, so the bound fields
                        // keep their previous values.
                        await DisplayMessage("We're sorry, but there was an unexpected error.\n\r\n\rPlease try again later.",
                            "Something's not working right", "OK");
                        break;
                }

                if (claimDetail.ResponseCode != DataStoreResponseCode.CertPinning &&
                    claimDetail.ResponseCode != DataStoreResponseCode.WafError)
                {
                    break; // Non-retry case found
                }
            }

            hud.Dismiss();
        }

        /// <summary>
        /// Dismisses the claim detail.
        /// </summary>
        public ICommand DismissClaimDetail
        {
            // This pops the top modal from MainPage's navigation, not through _detailPage.
            get => new Command(
                async () => await Application.Current.MainPage.Navigation.PopModalAsync());
        }
        
        public ICommand ShowEobCommand
        {
	        // App.ExtendSession runs on every tap, even when there is no link and nothing opens.
	        get => new Command(() =>
	        {
		        App.ExtendSession();
		        ShowEob();
	        });
        }

        private void ShowEob()
        {
	        // A null or empty link does nothing. Otherwise a new ClaimEobViewModel downloads and
	        // presents the document on its own, and since its ShowEob is async void, this method
	        // returns without waiting.
	        if (EobLink?.Length > 0)
	        {
		        var viewModel = new ClaimEobViewModel();
		        viewModel.ShowEob(EobLink);
	        }
        }

        /// <summary>
        /// Phone number Command which launches the Dialer
        /// </summary>
        public Command PhoneNumberCommand
        {
            get
            {
                return new Command(phoneNumber =>
                {
                    // The dialer work runs on the main thread. When the device cannot place calls,
                    // it returns without tracking anything.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        var makePhoneCallTask = CrossMessaging.Current.PhoneDialer;
                        if (!makePhoneCallTask.CanMakePhoneCall)
                            return;

                        // The command parameter, cast with as, is both the tracked event name and
                        // the number and name given to MakePhoneCall. A non-string parameter
                        // becomes null.
                        Analytics.TrackEvent(phoneNumber as string);
                        makePhoneCallTask.MakePhoneCall(phoneNumber as string, phoneNumber as string);
                    });
                });
            }
        }
    }
}
