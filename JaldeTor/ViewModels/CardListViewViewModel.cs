/*
 * Loads a plan's front and back ID card images and offers them for viewing, emailing, faxing or
 * saving. ExecuteGetIdCards fetches the cards as base64 strings, keeps the raw strings for saving,
 * and converts them to ImageSource values for binding. The same method is wired to ErrorCommand,
 * so an error view can retry it. ShareCardCommand routes an action-sheet choice to a share page or
 * to the platform ICard service, and OpenIdCardViewPage opens one image full screen, all through
 * the Page passed in.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Xamarin.Essentials;
using Xamarin.Forms;
using JaldeTor.Helpers;
using JaldeTor.Interfaces;
using JaldeTor.Models;
using JaldeTor.ViewModels;
using System;
using System.Net;
using System.Threading.Tasks;
using JaldeTor.Views;

namespace JaldeTor.ViewModels
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
	public class CardListViewViewModel : BaseViewModel
	{
	    readonly Page _page;

	    /// <summary>
	    /// Raw base64 from the last successful fetch, used by Save to Photos. Both stay null until
	    /// ExecuteGetIdCards succeeds.
	    /// </summary>
	    private string _frontCardBase64;
	    private string _backCardBase64;
	    public bool ShareCardsShown { get; set; }

        private ImageSource _frontCard;
	    public ImageSource FrontCard
	    {
	        get { return _frontCard; }
	        set
	        {
	            _frontCard = value;
	            SetProperty(ref _frontCard, value);
	        }
	    }

	    private ImageSource _backCard;
	    public ImageSource BackCard
	    {
	        get { return _backCard; }
	        set
	        {
	            _backCard = value;
	            SetProperty(ref _backCard, value);
            }
	    }

	    public string PlanId { get; set; }

	    private readonly ILogging _logger = new Logging();

		public CardListViewViewModel(Page page, string planId)
		{
		    ShareCardsShown = false;
		    PlanId = planId;
			_page = page;
		    // A retry tap on the error view reruns ExecuteGetIdCards.
		    ErrorCommand = new Command( async () => await ExecuteGetIdCards());
		}

        public async Task ExecuteGetIdCards()
        {
            // One correlation id covers both attempts, so log entries for a retried load share it.
            var correlationId = Guid.NewGuid();
            var hud = DependencyService.Get<IHud>();
            // A call made while a load is still running returns immediately.
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;
            IsErrorOccurred = false;
            // At most two attempts are made. The loop continues only after a CertPinning or
            // WafError response. Ok breaks with the images set, and any other code breaks after
            // logging and alerting.
            for (var tries = 0; tries <= 1; tries++)
            {
                if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                {
                    // Connectivity is checked on every attempt. DisplayMessage also clears IsBusy,
                    // so this early return leaves the view no longer busy.
                    await DisplayMessage("Please check your internet connection and try again.", "We're sorry...", "OK");
                    return;
                }

                // The HUD is shown only around the store call, so the alerts below are not covered
                // by the spinner.
                hud.Show(HudMsg, -1, MaskType.Clear);
                CardDTO result = await DataStore.GetIdCards(PlanId, App.SessionId, correlationId);
                hud.Dismiss();
                if (result.ResponseCode == DataStoreResponseCode.Ok)
                {
                    _frontCardBase64 = result.Payload.Front;
                    _backCardBase64 = result.Payload.Back;
                    
                    FrontCard = ImageUtilities.Base64toImageSource(result.Payload.Front);
                    BackCard = ImageUtilities.Base64toImageSource(result.Payload.Back);

                    break; // Success!
                }

                switch (result.ResponseCode)
                {
                    case DataStoreResponseCode.CertPinning:
                        // The warning appears only while App.CertPinningWarningHasShown is false,
                        // and the flag is set afterwards. This means neither the retry nor a later
                        // load repeats it while the flag stays set.
                        if(!App.CertPinningWarningHasShown)
                            await DisplayMessage("Warning. An issue has been detected with your device.The security, performance or reliability of this mobile application may be negatively impacted.", "Security Warning", "OK");
                        App.CertPinningWarningHasShown = true;
                        break;
                    case DataStoreResponseCode.WafError:
                        // The response message goes through WafMessageFormatter with a default
                        // title, and the result's MessageTitle and Message are shown.
                        var wafDisplayMessage = HelperUtils.WafMessageFormatter(result.ResponseMessage, "Something's not working right");
                        await DisplayMessage(wafDisplayMessage.Message, wafDisplayMessage.MessageTitle, "OK");
                        break;
                    default:
                        // Other failures are logged with the session id, the correlation id and
                        // the flattened API errors. IsErrorOccurred and ErrorMessage then put the
                        // page in its error state before the alert is shown.
                        var apiError = HelperUtils.GetApiErrors(result.ApiErrors);
                        var loggingArgs = new LoggingEventArgs
                        {
                            SessionId = App.SessionId,
                            CorrelationId = correlationId,
                            Message = $"{result.ResponseMessage} API Errors: {apiError}",
                            Method = MethodBase.GetCurrentMethod().Name
                        };
                        _logger.LogError(loggingArgs);
                        IsErrorOccurred = true;
                        ErrorMessage = "We apologize for the inconvenience. There was a problem retrieving your member and plan information. Most functionality in the app will not be available until you log out and log in again.";
                        await DisplayMessage("We're sorry, but there was an unexpected error.\n\r\n\rPlease try again later.", "Something's not working right", "OK");
                        break;
                }

                if (result.ResponseCode != DataStoreResponseCode.CertPinning &&
                    result.ResponseCode != DataStoreResponseCode.WafError)
                {
                    break; // Non-retry case found
                }
            }
            hud.Dismiss();
            // Reached after success, after a non-retry failure, or after a second CertPinning or
            // WafError response.
            IsBusy = false;
        }

        public Command ClosePageCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await _page.Navigation.PopModalAsync();
                });                
            }
        }

        public Command ShareCardCommand
        {
            get
            {
                return new Command(async () =>
                {
                    var selectedChoice = await _page.DisplayActionSheet("Send ID cards to your health care provider",
                        "Cancel", null, "Email ID cards", "Fax ID cards", "Save to Photos");

                    // Each case matches the exact button text given to DisplayActionSheet. Cancel,
                    // a dismissed sheet or any other text matches no case and does nothing.
                    switch (selectedChoice)
                    {
                        case "Email ID cards":

                            // The email and fax pages get the plan id and are wrapped in a
                            // NavigationPage with a white bar, so they have a navigation bar
                            // inside the modal.
                            var sharePage = new ShareViaEmailPage(PlanId);
                            var shareOptionsPage = new NavigationPage(sharePage)
                            {
                                BarBackgroundColor = Color.White
                            };
                            await _page.Navigation.PushModalAsync(shareOptionsPage);
                            break;

                        case "Fax ID cards":
                            var faxSharePage = new ShareViaFaxPage(PlanId);
                            var faxOptionsPage = new NavigationPage(faxSharePage)
                            {
                                BarBackgroundColor = Color.White
                            };
                            await _page.Navigation.PushModalAsync(faxOptionsPage);
                            break;

                        case "Save to Photos":
                            var mList = new List<ImageDetailsModel>();
                            mList.Add(new ImageDetailsModel("HealthCardFt.jpg",
                                ImageUtilities.ToBytes(_frontCardBase64)));
                            mList.Add(new ImageDetailsModel("HealthCardBk.jpg",
                                ImageUtilities.ToBytes(_backCardBase64)));
                            try
                            {
                                var status = await Permissions.CheckStatusAsync<Permissions.StorageWrite>();

                                // Without write access, the rationale alert appears only when the
                                // platform reports one is due, and then the permission is
                                // requested. The resulting status decides what follows.
                                if (status != PermissionStatus.Granted)
                                {
                                    if (Permissions.ShouldShowRationale<Permissions.StorageWrite>())
                                    {
                                        await _page.DisplayAlert("Storage Permission",
                                            "Need storage permission to save card images", "OK");
                                    }

                                    status = await Permissions.RequestAsync<Permissions.StorageWrite>();
                                }

                                // Granted passes both images to the platform ICard service. Any
                                // other status except Unknown shows a retry hint, and Unknown
                                // shows nothing.
                                if (status == PermissionStatus.Granted)
                                {
                                    DependencyService.Get<ICard>().SaveIdCardToStorage(mList);
                                }
                                else if (status != PermissionStatus.Unknown)
                                {
                                    await _page.DisplayAlert("Storage Permission",
                                        "Can not continue, try again.", "OK");
                                }
                            }
                            catch (Exception ex)
                            {
                                // Exceptions from the permission calls or the save are only
                                // written to the console, and the user sees no message.
                                Console.WriteLine(ex.Message);
                            }
                            break;
                    }
                });
            }
        }

        public Command OpenIdCardViewPage
	    {           
	        // Command<ImageSource> receives the tapped image as its parameter and opens it in a
	        // modal CardImagePage.
	        get => new Command<ImageSource>(async cardImage =>
	        {
	            await _page.Navigation.PushModalAsync(new CardImagePage(cardImage));
	        });
	    }
    }
}
