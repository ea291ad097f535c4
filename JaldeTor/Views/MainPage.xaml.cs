/*
 * Sets up the tabbed main screen: binds it to a new MainViewModel, puts Android tabs at the
 * bottom, opens the sign-out popup modally when the log-out label is tapped, and extends the app
 * session whenever the page appears.
 */
using JaldeTor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

namespace JaldeTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : Xamarin.Forms.TabbedPage
    {
        public MainPage()
        {
            InitializeComponent();

            AutomationId = GetType().Name;
            SelectedTabColor = Color.FromHex("#500778");

            BindingContext = new MainViewModel();

            // This platform-specific setting takes effect only when the app runs on Android.
            On<Xamarin.Forms.PlatformConfiguration.Android>().SetToolbarPlacement(ToolbarPlacement.Bottom);

			var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += async (s, e) => await Navigation.PushModalAsync(new SignOutPopUpPage());
			LblLogOut.GestureRecognizers.Add(tapGestureRecognizer);
		}

		protected override void OnAppearing()
		{
            base.OnAppearing();

            App.ExtendSession();
		}
	}
}
