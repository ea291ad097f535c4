using JaldeTor.ViewModels;
using Plugin.DeviceOrientation;
using Plugin.DeviceOrientation.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JaldeTor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CardImagePage : ContentPage

    {
        public CardImagePage()
        {
            InitializeComponent();
        }
        public CardImagePage(ImageSource cardImage)
        {
            InitializeComponent();
            // The view model takes the page itself, so ClosePageCommand in the XAML can close it.
            BindingContext = new CardImageViewModel(this,cardImage);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Each appearance extends the session, so viewing the card keeps the user signed in.
            App.ExtendSession();
            // Locks to landscape, the card's own shape, while the card shows; OnDisappearing sets
            // Portrait again, so any other page is left portrait-locked after this one closes.
            CrossDeviceOrientation.Current.LockOrientation(DeviceOrientations.Landscape);
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            CrossDeviceOrientation.Current.LockOrientation(DeviceOrientations.Portrait);
        }
    }
}
