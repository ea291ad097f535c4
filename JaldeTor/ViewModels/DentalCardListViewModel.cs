/*
 * Loads ID card images for each dental plan in the App's cached dashboard data into a bindable
 * list and offers actions for each card. ExecuteGetIdCards is guarded by IsBusy and checks
 * connectivity first. It then fetches each plan's card with up to two attempts, and retries only
 * on certificate-pinning or WAF responses. Each card model carries this view model's view and
 * share commands. The share command can open email or fax pages, or save both card images after a
 * storage-permission check.
 */
using JaldeTor.Controls;
using JaldeTor.Helpers;
using JaldeTor.Interfaces;
using JaldeTor.Models;
using JaldeTor.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace JaldeTor.ViewModels
{
    internal class DentalCardListViewModel : BaseViewModel
    {
        private readonly Page _page;
        private ObservableCollection< IdCardsModel > _dentalCardsList;
        /// <summary>
        /// Errors that end a card fetch without a retry are logged through this instance with the
        /// shared correlation id.
        /// </summary>
        private readonly ILogging _logger = new Logging();

        /// <summary>
        /// Like most setters here, this stores the value before calling SetProperty.
        /// </summary>
        public ObservableCollection<IdCardsModel> DentalCardsList
        {
            get { return _dentalCardsList; }
            set
            {
                _dentalCardsList = value;
                SetProperty(ref _dentalCardsList, value, nameof(DentalCardsList));
            }
        }

        public DentalCardListViewModel(Page page)
        {
            _page = page;
            HudMsg = "Retrieving Data...";
            DentalCardsList = new ObservableCollection<IdCardsModel>();
            // ErrorCommand reruns the whole fetch and is disabled while a fetch is in progress.
            ErrorCommand = new Command( async () => await ExecuteGetIdCards(), () =>
            {
                // We have to use a Func here because what if data property changes to not busy,
                // it needs to reevaluate the command and enabled it again.
                return !IsBusy;
            } );
        }

        /// <summary>
        /// Returns early without showing the progress indicator when already busy or offline.
        /// IsBusy is reset on the offline path and at the end, so the command can be used again.
        /// </summary>
        public async Task ExecuteGetIdCards()
        {
            var hud = DependencyService.Get<IHud>();
            // One correlation id is shared by every plan and attempt in this run.
            var correlationId = Guid.NewGuid();
            
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;
            IsErrorOccurred = false;

            if ( Connectivity.NetworkAccess != NetworkAccess.Internet )
            {
                await DisplayMessage("Please check your internet connection and try again.", "We're sorry...", "OK");
                IsBusy = false;
                return;
            }

            hud.Show(HudMsg);

            // The list is cleared on each run, so repeated calls do not duplicate cards.
            if (DentalCardsList.Count > 0)
            {
                DentalCardsList.Clear();
            }

            foreach (var dPlan in App.DashboardRs.DentalPlans)
            {
                // At most two attempts per plan; a success adds the card and moves on to the next
                // plan.
                for ( var i = 0; i <= 1; i++ )
                {
                    var result = await DataStore.GetIdCards( dPlan.PlanId, App.SessionId, correlationId );
                    
                    if ( result.ResponseCode == DataStoreResponseCode.Ok  )
                    {
                        // Each card gets the commands for opening a full image and for sharing;
                        // each property read creates a new Command.
                        DentalCardsList.Add(new IdCardsModel(dPlan.PlanId, dPlan.PlanName, result.Payload.Front, result.Payload.Back, OpenIdCardViewPage,ShareDentalCardCommand));
                        break;
                    }

                    switch (result.ResponseCode)
                    {
                        case DataStoreResponseCode.CertPinning:
                            
                            // The App flag limits the security warning to once per app run across
                            // all plans and view models that check it.
                            if ( !App.CertPinningWarningHasShown )
                            {
                                await DisplayMessage(
                                    "Warning. An issue has been detected with your device.The security, performance or reliability of this mobile application may be negatively impacted.",
                                    "Security Warning", "OK"
                                );
                            }
                            
                            App.CertPinningWarningHasShown = true;
                            break;
                        case DataStoreResponseCode.WafError:
                            var wafDisplayMessage = HelperUtils.WafMessageFormatter( result.ResponseMessage, "Something's not working right" );
                            await DisplayMessage( wafDisplayMessage.Message, wafDisplayMessage.MessageTitle, "OK" );
                            break;
                        // Other failures are logged and shown to the user without a retry; the
                        // loop then continues with the next plan.
                        default:
                            var apiError = HelperUtils.GetApiErrors( result.ApiErrors );
                        
                            var loggingArgs = new LoggingEventArgs
                            {
                                SessionId = App.SessionId,
                                CorrelationId = correlationId,
                                Message = result.ResponseMessage + " API Errors: " + apiError,
                                Method = nameof(ExecuteGetIdCards),
                            };
                        
                            _logger.LogError( loggingArgs );
                            await DisplayMessage(
                                "We're sorry, but there was an unexpected error.\n\r\n\rPlease try again later.",
                                "Something's not working right", "OK" );
                            break;
                    }

                    // check if we need to retry data call
                    if ( result.ResponseCode != DataStoreResponseCode.CertPinning && result.ResponseCode != DataStoreResponseCode.WafError )
                    {
                        break;
                    }
                }

            }

            IsBusy = false;
            hud.Dismiss();
        }


        public Command ShareDentalCardCommand
        {
            get
            {
               // The Command parameter is untyped and is cast to IdCardsModel. Cancel or
               // dismissing the sheet matches no case, so nothing happens.
               return new Command(async(idCardModel)=>
                {
                    var selectedChoice = await _page.DisplayActionSheet("Send ID cards to your health care provider", "Cancel", null, "Email ID cards", "Fax ID cards", "Save to Photos");
                    var model = idCardModel as IdCardsModel;
                    switch(selectedChoice)
                    {
                        case "Email ID cards":
                            var shareViaEmailPage = new NavigationPage(new ShareViaEmailPage(model.CardPlanId))
                            {
                                BarBackgroundColor = Color.White
                            };
                            await _page.Navigation.PushModalAsync(shareViaEmailPage);
                            break;

                        case "Fax ID cards":
                            var shareViaFaxPage = new NavigationPage(new ShareViaFaxPage(model.CardPlanId))
                            {
                                BarBackgroundColor = Color.White
                            };
                            await _page.Navigation.PushModalAsync(shareViaFaxPage);
                            break;
                        case "Save to Photos":
                            // Both sides of the card are saved under fixed file names, converted
                            // to bytes from the model's image sources.
                            var mList = new List<ImageDetailsModel> {
                                new ImageDetailsModel("DentalFrontCard.jpg", model.CardFrontImage.ToBytes()),
                                new ImageDetailsModel("DentalBackCard.jpg", model.CardBackImage.ToBytes())
                            };

                            await SaveCardToStorage(mList);
                            break;
                    }
                });
            }
        }

        /// <summary>
        /// Checks write-storage permission and asks for it only when it is not already granted,
        /// showing an explanation first if the platform says one is expected. Saving happens only
        /// on Granted; Unknown does nothing, and any other status shows an alert.
        /// </summary>
        private async Task SaveCardToStorage( List<ImageDetailsModel> mList )
        {

            try
            {

                var status = await Permissions.CheckStatusAsync<Permissions.StorageWrite>();
                
                if ( status != PermissionStatus.Granted )
                {
                    if ( Permissions.ShouldShowRationale<Permissions.StorageWrite>() )
                    {
                        // Prompt the user with additional information as to why the permission is needed
                        await _page.DisplayAlert("Storage Permission",
                            "Need storage permission to save card images", "OK");
                    }

                    status = await Permissions.RequestAsync<Permissions.StorageWrite>();
                }

                switch ( status )
                {
                    case PermissionStatus.Granted:
                        DependencyService.Get<ICard>().SaveIdCardToStorage( mList );
                    break;
                    case PermissionStatus.Unknown:
                        break;
                    default:
                        await _page.DisplayAlert("Storage Permission",
                            "Can not continue, try again.", "OK");
                        break;
                }
            }
            catch ( Exception ex )
            {
                // Exceptions from permission checks or saving are written to the console and not
                // rethrown, so the share command's await completes.
                Console.WriteLine( ex.Message );
            }
        }

        /// <summary>
        /// Pushes the image page modally onto this view model's own page navigation, unlike the
        /// share targets, which are wrapped in a NavigationPage.
        /// </summary>
        public Command OpenIdCardViewPage
        {
            get
            {
                return new Command<ImageSource>( async cardImage =>
                {
                    await _page.Navigation.PushModalAsync( new CardImagePage( cardImage ) );
                } );
            }
        }
    }
}
