/*
 * Collects a fax number for a card plan through a page bound to ShareViaFaxViewModel, and wires
 * taps on a back image (closes this modal) and a logout label (opens a sign-out popup). While the
 * user types, the entry is reformatted into a "(555) 123-4567" style mask, and any earlier
 * fax-number error first resets the view model's entry view.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Microsoft.AppCenter.Analytics;
using JaldeTor.ViewModels;

namespace JaldeTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShareViaFaxPage : BasePage
    {
        private ShareViaFaxViewModel _shareViaFaxViewModel;
        private Label _lblFaxLogout;
        private Image _imgFaxBack;

        public ShareViaFaxPage(string cardPlanId)
        {
            InitializeComponent();
            AutomationId = GetType().Name;
            BindingContext = _shareViaFaxViewModel = new ShareViaFaxViewModel(this, cardPlanId);
            // These lookups must follow InitializeComponent and precede the Init calls, which
            // attach recognizers to these fields.
            _lblFaxLogout = this.FindByName<Label>("lblFaxLogOut");
            _imgFaxBack = this.FindByName<Image>("imgFaxBack");
            InitLogoutTapEvent();
            InitBackTapEvent();
        }
        private void InitBackTapEvent()
        {
            TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += (s, e) =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Navigation.PopModalAsync();
                });
            };
            _imgFaxBack.GestureRecognizers.Add(tapGestureRecognizer);
        }
        private void InitLogoutTapEvent()
        {
            TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += async (s, e) =>
            {
                await Navigation.PushModalAsync(new SignOutPopUpPage());
            };
            _lblFaxLogout.GestureRecognizers.Add(tapGestureRecognizer);
        }
        private void HandleUserFaxEntryTextChanged(object sender, TextChangedEventArgs e)
        {
            Entry entry = sender as Entry;

            if (_shareViaFaxViewModel.IsUserFaxNumberErrorOcuured)
            {
                _shareViaFaxViewModel.InitFaxEntryView();
            }

            // Deletions return early so backspacing over inserted punctuation isn't immediately
            // re-inserted; a null old value (first input) still formats.
            if (e.OldTextValue != null && e.NewTextValue.Length < e.OldTextValue.Length) return;

            string value = e.NewTextValue;

            // Typing "5" gives "(5"; at "(555" the text becomes "(555) "; at "(555) 123" a dash
            // follows.
            if (value.Length > 0 && value.Length == 1)
            {
                // Setting Text re-raises this handler, but the new lengths (2, 6, 10) match no
                // branch.
                entry.Text = entry.Text.Insert(0, "(");
            }

            if (value.Length == 4)
            {
                entry.Text = entry.Text.Insert(4, ") ");
            }
            if (value.Length == 9)
            {
                entry.Text = entry.Text.Insert(9, "-");
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            Analytics.TrackEvent(GetType().Name);
        }
    }
}
