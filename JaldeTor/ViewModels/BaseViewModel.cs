/*
 * Base class for the app's view models. It implements INotifyPropertyChanged through SetProperty
 * and holds shared state that pages bind to: a busy flag, a title, a HUD message, toast popup
 * fields, and error display fields with a retry command. It also wraps the current MainPage for
 * alerts, push/pop navigation and a prompt before opening the external browser. Derived classes
 * set IsBusy, IsErrorOccurred and ErrorMessage around their data loads, and get a data store from
 * DataStore.
 */
using JaldeTor.Interfaces;
using JaldeTor.Services;
using System;
using System.ComponentModel;
using System.Windows.Input;
using JaldeTor.Helpers;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace JaldeTor.ViewModels
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Each read builds a new AzureDataStore with a fresh Logging instance. Nothing is cached,
        /// so two reads of DataStore give two separate stores.
        /// </summary>
        public IDataStore DataStore => new AzureDataStore(App.SolrolixApiClient, new Logging());

        private string _toastTitle = string.Empty;
        /// <summary>
        /// Popup title text
        /// </summary>
        public string ToastTitle
        {
            get { return _toastTitle; }
            set
            {
                _toastTitle = value;
                SetProperty(ref _toastTitle, value);
            }
        }

        private string _toastMessage = string.Empty;

        /// <summary>
        /// Popup message
        /// </summary>
        public string ToastMessage
        {
            get { return _toastMessage; }
            set
            {
                _toastMessage = value;
                SetProperty(ref _toastMessage, value);
            }
        }

        private bool _isPopUpVisible = false;

        /// <summary>
        /// Toggle Popup visible state
        /// </summary>
        public bool IsPopUpVisible
        {
            get { return _isPopUpVisible; }
            set
            {
                _isPopUpVisible = value;
                SetProperty(ref _isPopUpVisible, value);
            }
        }

        private bool isBusy = false;
        /// <summary>
        /// IsBusy Flag for HUD spinner
        /// </summary>
        public bool IsBusy
        {
            get { return isBusy; }
            set { SetProperty(ref isBusy, value); }
        }

        private string title = string.Empty;
        /// <summary>
        /// Title for page
        /// </summary>
        public string Title
        {
            get { return title; }
            set { SetProperty(ref title, value); }
        }

        private string hudMsg = string.Empty;	

        /// <summary>
        /// Hud Message
        /// </summary>
        public string HudMsg	
        {
            get { return hudMsg; }
            set { SetProperty(ref hudMsg, value); }
        }

        private string errorMessage = string.Empty;
        /// <summary>
        /// Error text
        /// </summary>
        public string ErrorMessage
        {
            get { return errorMessage; }
            set { SetProperty(ref errorMessage, value); }
        }

        /// <summary>
        /// Sets the error and popup flags explicitly and gives ErrorMessageFontSize a default of
        /// 18. Each assignment goes through SetProperty, so PropertyChanged fires during
        /// construction, when no handler can be attached yet.
        /// </summary>
        public BaseViewModel()
        {
            IsPopUpVisible = false;
            IsErrorOccurred = false;
            IsRetryVisible = false;
            ErrorMessageFontSize = 18d;
        }

        /// <summary>
        /// Displays a message
        /// </summary>
        /// <param name="Message"></param>
        /// <param name="Title"></param>
        /// <param name="OkButton"></param>
        /// <returns></returns>
        public System.Threading.Tasks.Task DisplayMessage(string Message, string Title = "We're sorry...", string OkButton = "OK")
        {
            // IsBusy is cleared first, so a busy indicator bound to it is gone while the alert is
            // up. The returned task completes when the user dismisses the alert.
            IsBusy = false;
            return Application.Current.MainPage.DisplayAlert(Title, Message, OkButton);
        }

        /// <summary>
        /// Displays Alert with Cancel and OK buttons
        /// </summary>
        /// <param name="Message"></param>
        /// <param name="Title"></param>
        /// <param name="OkButton"></param>
        /// <returns></returns>
        protected System.Threading.Tasks.Task<bool> DisplayPromptMessage(string Message, string Title, string OkButton = "OK", string CancelButton = "Cancel")
        {
            // As in DisplayMessage, IsBusy is cleared first. The task yields true when OkButton is
            // tapped and false when CancelButton is tapped.
            IsBusy = false;
            return Application.Current.MainPage.DisplayAlert(Title, Message, OkButton, CancelButton);
        }

        #region INotifyPropertyChanged
        /// <summary>
        /// Always stores the value, runs onChanged, raises PropertyChanged and returns true. There
        /// is no equality check, so assigning the same value still notifies. CallerMemberName fills
        /// propertyName with the calling property's name, for example "Title" when called from the
        /// Title setter.
        /// </summary>
        protected bool SetProperty<T>(ref T backingStore, T value, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = "", Action onChanged = null)
        {
            backingStore = value;
            onChanged?.Invoke();
            OnPropertyChanged(propertyName);
            return true;
        }

        #endregion

        #region INotifyPropertyChanged implementation
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            // The null-conditional call makes raising the event a no-op when nothing is
            // subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        public Command NotificationCloseCommand
        {
            get
            {
                // A new command is built on each get. It calls HideToastMessage, which only clears
                // IsPopUpVisible and leaves the title and message in place.
                return new Command(() =>
                {
                    HideToastMessage();
                });
            }
        }

        public void ShowToastMessage(string toastTitle, string toastMessage)
        {
            // Title and message are set before the popup is made visible, so the popup appears
            // with the new text.
            ToastTitle = toastTitle;
            ToastMessage = toastMessage;
            IsPopUpVisible = true;
        }

        public void HideToastMessage()
        {
            IsPopUpVisible = false;
        }

        public async void PushAsync(Page page, bool animation = true)
        {
            // Because this is async void, callers cannot await the push. The page goes onto
            // MainPage's own navigation stack.
            await Application.Current.MainPage.Navigation.PushAsync(page, animation);
        }

        public async void PopAsync()
        {
            await Application.Current.MainPage.Navigation.PopAsync();
        }
        
        private bool isErrorOccured = false;
        /// <summary>
        /// Does store return an error?
        /// </summary>
        public bool IsErrorOccurred
        {
            get { return isErrorOccured; }
            set { SetProperty(ref isErrorOccured, value); }
        }

        private ICommand errorCommand;
        /// <summary>
        /// ICommand for click events on the error element
        /// </summary>
        public ICommand ErrorCommand
        {
            get { return errorCommand; }
            set { SetProperty(ref errorCommand, value); }
        }

        private bool isRetryVisible;
        /// <summary>
        /// Flag to show retry button.
        /// </summary>
        public bool IsRetryVisible
        {
            get { return isRetryVisible; }
            set { SetProperty(ref isRetryVisible, value); }
        }

        private double _errorMessageFontSize;
        public double ErrorMessageFontSize
        {
            get => _errorMessageFontSize;
            set => SetProperty(ref _errorMessageFontSize, value);
        }

        protected async System.Threading.Tasks.Task OpenBrowserWithAlertAsync(string uri)
        {
            // The user is asked first with a Continue/Close alert. Only when Continue is tapped
            // (DisplayAlert returns true) is the URI passed to WebBrowserLauncher in
            // system-preferred mode.
            var userIntent = await Application.Current.MainPage.DisplayAlert("You are being directed to solrolix.example",
                "This link will open in a web browser", "Continue",
                "Close");
            if (userIntent)
            {
                await WebBrowserLauncher.OpenBrowser(uri, BrowserLaunchMode.SystemPreferred);
            }
        }
    }
}
