using JaldeTor.ViewModels;
using Microsoft.AppCenter.Analytics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JaldeTor.Views
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class ShareViaEmailPage : BasePage
  {
    ShareViaEmailViewModel _shareViaEmailViewModel;
    Image _imgEmailBack;
    public ShareViaEmailPage(string cardPlanId)
    {
      InitializeComponent();
      AutomationId = GetType().Name;
      //Binding view model
      BindingContext = _shareViaEmailViewModel = new ShareViaEmailViewModel(this, cardPlanId);
      // Must run before InitBackTapEvent, which attaches the tap handler to this image.
      _imgEmailBack = this.FindByName<Image>(nameof(imgEmailBack));
      //Initialization of click events
      InitLogoutTapEvent();
      InitBackTapEvent();
    }

    /// <summary>
    /// Initializes the back tap event.
    /// </summary>
    private void InitBackTapEvent()
    {
      var tapGestureRecognizer = new TapGestureRecognizer();
      tapGestureRecognizer.Tapped += (s, e) =>
      {
        // Pops the modal stack, so this page must have been opened with PushModalAsync.
        Device.BeginInvokeOnMainThread(async () => await Navigation.PopModalAsync());
      };
      _imgEmailBack.GestureRecognizers.Add(tapGestureRecognizer);
    }

    /// <summary>
    /// Initializes the logout tap event.
    /// </summary>
    private void InitLogoutTapEvent()
    {
      var tapGestureRecognizer = new TapGestureRecognizer();
      tapGestureRecognizer.Tapped += async (s, e) =>
      {
        await Navigation.PushModalAsync(new SignOutPopUpPage());
      };
      lblEmailLogOut.GestureRecognizers.Add(tapGestureRecognizer);
    }

    /// <summary>
    /// Handles the email entry text changed.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="e">Event args.</param>
    private void HandleEmailEntryTextChanged(object sender, TextChangedEventArgs e)
    {
      // Only resets the entry once an error is showing, so typing clears the error mark and
      // message without redoing the reset on every keystroke.
      if (_shareViaEmailViewModel.IsUserEmailErrorOcuured)
      {
        _shareViaEmailViewModel.InitEmailEntryView();
      }
    }

    /// <summary>
    /// Runs each time the page appears, including after a modal above it closes, so one visit may
    /// log several events.
    /// </summary>
    protected override void OnAppearing()
    {
      base.OnAppearing();
      //Analytics for share via email page
      Analytics.TrackEvent(GetType().Name);
    }
  }
}
