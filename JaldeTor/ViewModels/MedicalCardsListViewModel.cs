/*
 * Fetches the front and back ID card images for the member's medical plan, shows them, and offers
 * ways to share them. ExecuteGetMedicalIdCards, run directly or through ErrorCommand, stores both
 * the decoded images and the raw base64 strings. ShareCardCommand later uses those strings for
 * "Save to Photos" and sends email or fax requests to separate pages. The fetch makes at most two
 * attempts, and it retries only after WafError or CertPinning responses.
 */
using JaldeTor.Helpers;
using JaldeTor.Interfaces;
using JaldeTor.Models;
using JaldeTor.Views;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace JaldeTor.ViewModels
{
    internal class MedicalCardsListViewModel : BaseViewModel
    {
        private List<IdCardsModel> _idCardsList;
        /// <summary>
        /// The page that owns this view model; every dialog, action sheet and modal navigation goes
        /// through it.
        /// </summary>
        Page _page;

        public ImageSource FrontCard
        {
            get => _frontCard;
            set
            {
                _frontCard = value;

                SetProperty(ref _frontCard, value);
            }
        }

        public ImageSource BackCard
        {
            get => _backCard;
            set
            {
                _backCard = value;

                SetProperty(ref _backCard, value);
            }
        }

        public List<IdCardsModel> CardsList
        {
            get
            {
                return _idCardsList;
            }
            set
            {
                _idCardsList = value;
                SetProperty(ref _idCardsList, value);
            }
        }

        private readonly ILogging _logger = new Helpers.Logging();

        private ImageSource _frontCard = null;

        private ImageSource _backCard = null;

        /// <summary>
        /// The base64 image strings are kept because saving to photos needs raw bytes, not
        /// ImageSource. They are set only by a successful fetch and stay null until then.
        /// </summary>
        string frontCardBase64;

        string backCardBase64;

        /// <summary>
        /// Sets the busy message and points ErrorCommand at a full reload, so the error view can
        /// retry the fetch.
        /// </summary>
        public MedicalCardsListViewModel(Page page)
        {
            _page = page;
            HudMsg = "Retrieving Data...";
            ErrorCommand = new Command(async() => await ExecuteGetMedicalIdCards());
        }

        /// <summary>
        /// Loads both card images for App.DashboardRs.MedicalPlan.PlanId. It expects MedicalPlan to
        /// be set, since no null check is made here.
        /// </summary>
        public async Task ExecuteGetMedicalIdCards()
        {
            IHud _hud = DependencyService.Get<IHud>();
     
            var correlationId = Guid.NewGuid();
            // A second call while a fetch is running returns at once without touching the busy
            // state.
            if (IsBusy)
                return;
            IsBusy = true;

            IsErrorOccurred = false;
            // Connectivity is checked once before the loop, so a second attempt is not re-checked
            // for network access.
            if (!(Connectivity.NetworkAccess == NetworkAccess.Internet))
            {
                await DisplayMessage("Please check your internet connection and try again.", "We're sorry...", "OK");
                IsBusy = false;
                _hud.Dismiss();
                return;
            }
            // One progress overlay covers both attempts and is dismissed after the loop.
            _hud.Show(HudMsg);
            // Runs at most twice. Ok and any failure other than WafError or CertPinning end the
            // loop.
            for (var i = 0; i <= 1; i++)
            {
                var result = await DataStore.GetIdCards(App.DashboardRs.MedicalPlan.PlanId, App.SessionId, correlationId);
                if (result.ResponseCode == DataStoreResponseCode.Ok)
                {
                    frontCardBase64 = result.Payload.Front;
                    backCardBase64 = result.Payload.Back;
                    FrontCard = ImageUtilities.Base64toImageSource(result.Payload.Front);
                    BackCard = ImageUtilities.Base64toImageSource(result.Payload.Back);
                    break;
                }
                else
                {
                    switch (result.ResponseCode)
                    {
                        case DataStoreResponseCode.CertPinning:
                            // The static flag limits the security warning to once per app run,
                            // while the request is still retried.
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
                            // Unexpected failures are both logged and shown to the user as a
                            // generic try-again message.
                            var apiError = HelperUtils.GetApiErrors(result.ApiErrors);
                            var loggingArgs = new LoggingEventArgs
                            {
                                SessionId = App.SessionId,
                                CorrelationId = correlationId,
                                Message = result.ResponseMessage + " API Errors: " + apiError,
                                Method = nameof(ExecuteGetMedicalIdCards)
                            };
                            _logger.LogError(loggingArgs);
                            await DisplayMessage("We're sorry, but there was an unexpected error.\n\r\n\rPlease try again later.", "Something's not working right", "OK");
                            break;
                    }
                    if (result.ResponseCode != DataStoreResponseCode.WafError && result.ResponseCode != DataStoreResponseCode.CertPinning)
                    {
                        break;
                    }
                }
            }
            IsBusy = false;
            _hud.Dismiss();
        }

        /// <summary>
        /// Builds a new command on each read. The action sheet returns the label of the chosen
        /// button, which is matched against the same literals, so a label change must be made in
        /// both places. Cancel or a dismissed sheet matches no case and does nothing.
        /// </summary>
        public Command ShareCardCommand
        {
            get
            {
                return new Command(async () =>
                {
                    string selectedChoice = await _page.DisplayActionSheet("Send ID cards to your health care provider", "Cancel", null, "Email ID cards", "Fax ID cards", "Save to Photos");
                    switch (selectedChoice)
                    {
                        case "Email ID cards":
                            var shareViaEmailPage = new NavigationPage(new ShareViaEmailPage(App.DashboardRs.MedicalPlan.PlanId)) { BarBackgroundColor = Color.White };
                            await _page.Navigation.PushModalAsync(shareViaEmailPage);
                            break;
                        case "Fax ID cards":
                            var shareViaFaxPage = new NavigationPage(new ShareViaFaxPage(App.DashboardRs.MedicalPlan.PlanId)) { BarBackgroundColor = Color.White };
                            await _page.Navigation.PushModalAsync(shareViaFaxPage);
                            break;
                        case "Save to Photos":
                            // Both images are converted from the stored base64 strings, so this
                            // path depends on an earlier successful fetch.
                            List<ImageDetailsModel> mList = new List<ImageDetailsModel>
                            {
                                new ImageDetailsModel("HealthFrontCard.jpg",ImageUtilities.ToBytes(frontCardBase64)),
                                new ImageDetailsModel("HealthBackCard.jpg",ImageUtilities.ToBytes(backCardBase64)),
                            };
                            try
                            {
                                // Storage write permission is checked first and requested only
                                // when it is not granted. The rationale alert is shown just when
                                // the platform asks for it.
                                var status = await Permissions.CheckStatusAsync<Permissions.StorageWrite>();
                                if (status != PermissionStatus.Granted)
                                {
                                    if (Permissions.ShouldShowRationale<Permissions.StorageWrite>())
                                    {
                                        await _page.DisplayAlert("Storage Permission", "Need storage permission to save card images", "OK");
                                    }
                                    status = await Permissions.RequestAsync<Permissions.StorageWrite>();
                                }

                                // A granted status saves both images through the platform ICard
                                // service. Unknown is passed over silently, and any other status
                                // gets a try-again alert.
                                if (status == PermissionStatus.Granted)
                                {
                                    DependencyService.Get<ICard>().SaveIdCardToStorage(mList);
                                }
                                else if (status != PermissionStatus.Unknown)
                                {
                                    await _page.DisplayAlert("Storage Permission", "Can not continue, try again.", "OK");
                                }

                            }
                            catch (Exception ex)
                            {
                                // Failures in the permission or save steps are written to the
                                // console only; no message reaches the user.
                                Console.WriteLine(ex.Message);
                            }
                            break;
                    }
                });
            }
        }

        public Command OpenIdCardViewPage
        {
            get
            {
                // The command parameter is the tapped card image, which is shown full-size in a
                // modal CardImagePage.
                return new Command<ImageSource>(async (ImageSource cardImage) =>
                {
                    await _page.Navigation.PushModalAsync(new CardImagePage(cardImage));
                });
            }
        }
    }
}
