/*
 * Downloads a claim's EOB as a MemoryStream and presents it. ShowEob fetches the link, stores the
 * stream in Eob, and pushes a ClaimEobPage built with this view model. Failures follow the shared
 * rules: CertPinning and WafError alert and retry once, while other codes are logged and alerted.
 * DismissEob extends the session and pops the modal.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Input;
using JaldeTor.Helpers;
using JaldeTor.Interfaces;
using JaldeTor.Models;
using JaldeTor.Services;
using JaldeTor.Views;
using Xamarin.Forms;
using Application = Xamarin.Forms.Application;

namespace JaldeTor.ViewModels
{
    /// <summary>
    /// The viewmodel for the claim EOB view
    /// </summary>
    /// <seealso cref="JaldeTor.ViewModels.BaseViewModel" />
    public class ClaimEobViewModel : BaseViewModel
    {
        private MemoryStream _eob;
        public MemoryStream Eob
        {
	        get => _eob;
	        set => SetProperty(ref _eob, value);
        }

        private readonly ILogging _logger = new Logging();

        /// <summary>
        /// Because this is async void, the caller cannot await it. The link is parsed with new Uri
        /// on each attempt, so it must be an absolute URI string.
        /// </summary>
        public async void ShowEob(string eobLink)
        {
	        var correlationId = Guid.NewGuid();
            var hud = DependencyService.Get<IHud>();

            hud.Show(null, -1, MaskType.Clear);

            // At most two attempts are made, and only CertPinning and WafError continue the loop.
            for (var tries = 0; tries <= 1; tries++)
            {
                 var eobDto = await DataStore.DownloadPdf(new Uri(eobLink), App.SessionId, correlationId);

                if (eobDto.ResponseCode == DataStoreResponseCode.Ok)
                {
                    // Eob is set before the push, so the stream is already in place when
                    // ClaimEobPage receives this view model.
                    Eob = eobDto.Payload;
                    await Application.Current.MainPage.Navigation.PushModalAsync(new NavigationPage(new ClaimEobPage(this)));
	                break; // Success!
                }

                switch (eobDto.ResponseCode)
                {
                    case DataStoreResponseCode.CertPinning:
                        if (!App.CertPinningWarningHasShown)
                        {
                            await DisplayMessage("Warning. An issue has been detected with your device.The security, performance or reliability of this mobile application may be negatively impacted.",
                                "Security Warning", "OK");
                        }
                        App.CertPinningWarningHasShown = true;
                        break;
                    case DataStoreResponseCode.WafError:
                        var wafDisplayMessage = HelperUtils.WafMessageFormatter(eobDto.ResponseMessage, "Something's not working right");
                        await DisplayMessage(wafDisplayMessage.Message, wafDisplayMessage.MessageTitle, "OK");
                        break;
                    default:
                        var apiError = HelperUtils.GetApiErrors(eobDto.ApiErrors);
                        var loggingArgs = new LoggingEventArgs
                        {
                            SessionId = App.SessionId,
                            CorrelationId = correlationId,
                            Message = $"{eobDto.ResponseMessage} API Errors: {apiError}",
                            Method = nameof(ShowEob)
                        };
                        _logger.LogError(loggingArgs);
                        await DisplayMessage("We're sorry, but there was an unexpected error.\n\r\n\rPlease try again later.",
                            "Something's not working right", "OK");
                        break;
                }

                if (eobDto.ResponseCode != DataStoreResponseCode.CertPinning &&
                    eobDto.ResponseCode != DataStoreResponseCode.WafError)
                {
                    break; // Non-retry case found
                }
            }

            // On success the HUD stays up through the page push and is dismissed only here.
            hud.Dismiss();
        }
        
        public ICommand DismissEob
        {
	        // PopModalAsync is not awaited, so the command returns before the page has closed.
	        get => new Command(() =>
	        {
		        App.ExtendSession();
		        Application.Current.MainPage.Navigation.PopModalAsync();
	        });
        }        
    }
}
