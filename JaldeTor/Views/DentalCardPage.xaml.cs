/*
 * Shows the dental card page and binds it to a view model created with the page itself. It wraps
 * the carousel's item template so that each generated card gains extra front and back content.
 * Cards load on appearing only if none are loaded yet, and a card is added to the wallet after the
 * user confirms.
 */
using Microsoft.AppCenter.Analytics;
using JaldeTor.Interfaces;
using JaldeTor.ViewModels;
using System;
using Xamarin.Forms;

namespace JaldeTor.Views
{
    public partial class DentalCardPage : BasePage
    {
        readonly IAppleWallet _wallet;
        readonly DentalCardViewModel _viewModel;

        public DentalCardPage()
        {
            _wallet = DependencyService.Get<IAppleWallet>(DependencyFetchTarget.GlobalInstance);
            BindingContext = _viewModel = new DentalCardViewModel(this);
            InitializeComponent();

            // The CD Plus card's front and back content are added to each carousel item, under
            // the card's header fields.
            var cardTemplate = DentalCarouselView.ItemTemplate;
            // The original template is captured first so the new factory can build from it rather
            // than calling itself.
            DentalCarouselView.ItemTemplate = new DataTemplate(() =>
            {
                var cards = (View)cardTemplate.CreateContent();
                var cdPlusCard = cards.FindByName<StackLayout>("fdDpCard");
                cdPlusCard.Children.Add(CreateFrontCardContent());
                ((StackLayout)cdPlusCard.Parent).Children.Add(CreateBackCardContent());
                return cards;
            });
        }
        async void Handle_AppleWalletTapped(object sender, EventArgs e)
        {
            if (await DisplayAlert("Add Card to the wallet?", null, "YES", "NO"))
            {
                // With no registered implementation, a YES answer does nothing.
                if (_wallet != null)
                {
                    if(_wallet.IsAvailable())
                    {
                        _wallet.AddCard(sender, e);
                    }
                }
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            Analytics.TrackEvent(this.GetType().Name);
            App.ExtendSession();

            // Loading is skipped after an earlier error or once either payload exists, so a later
            // visit does not retry.
            if (!_viewModel.IsErrorOccurred && _viewModel.FrontDentalDpPayload == null && _viewModel.FrontDentalPayload == null)
            {
                _viewModel.LoadCards();
            }
        }
    }
}
