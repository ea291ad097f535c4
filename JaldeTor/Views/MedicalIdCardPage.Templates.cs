/*
 * Builds the medical ID card's logo and contact visuals in code and connects them to the view
 * model. InitBinding copies the plan id from the app-wide dashboard response into the view model
 * and starts the ID-details request without waiting for it. SetBindings points the logo layout,
 * phone layout and message label at view-model properties. The two DataTemplate factories describe
 * how each logo and each helpful contact renders. Phone taps reach HandlePhoneNumberTapped through
 * the template's phone label and through a recognizer added to each new child of the phone layout.
 */
using JaldeTor.ViewModels;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JaldeTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MedicalIdCardPage : BasePage
    {
        private void InitBinding()
        {
            // Set before the command starts, so the plan id is already in place when the request
            // begins.
            _viewModel.PlanId = App.DashboardRs.MedicalPlan.PlanId;
            // The returned task is discarded, so the request runs on while this method returns and
            // its exceptions are not observed here.
            _ = _viewModel.ExecuteGetMedicalIdDetailsCommand();
        }

        private void SetBindings()
        {
            _logoStackLayout.BindingContext = _viewModel.LogoImages;
            _phonesStackLayout.BindingContext = _viewModel.OthersContacts;
            _messageLabel.BindingContext = _viewModel.BackMedicalResponse;

            if (_phonesStackLayout != null)
            {
                // Only children added after this subscription get a tap recognizer; children
                // already in the layout are not visited.
                _phonesStackLayout.ChildAdded += PhonesStackLayout_ChildAdded;
            }
        }

        private object GetResource(string key)
        {
            // Page-level resources take priority, so the page can override an application-wide
            // style or color with the same key.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }
            // No fallback beyond application resources, so a key missing from both dictionaries is
            // not handled here.
            return Application.Current.Resources[key];
        }

        private DataTemplate CreateLogoTemplate()
        {
            return new DataTemplate(() =>
            {
                var logoImage = new Image
                {
                    Style = (Style)GetResource("Image-Logo")
                };
                logoImage.SetBinding(Image.SourceProperty, "LogoImage");
                return logoImage;
            });
        }

        private DataTemplate CreateHelpfulContactTemplate()
        {
            return new DataTemplate(() =>
            {
                var contactGrid = new Grid
                {
                    Margin = new Thickness(0, 12, 0, 10)
                };
                // Star widths split the row proportionally; on a 300-unit row the name gets 180
                // and the phone 120.
                contactGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60, GridUnitType.Star) });
                contactGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40, GridUnitType.Star) });

                var nameLabel = new Label
                {
                    MaxLines = 4,
                    Style = (Style)GetResource("lblCardHeaderRegular"),
                    FontSize = 18,
                    FontAttributes = FontAttributes.None
                };
                nameLabel.SetBinding(Label.TextProperty, "Name");
                Grid.SetRow(nameLabel, 0);
                Grid.SetColumn(nameLabel, 0);
                contactGrid.Children.Add(nameLabel);

                var phoneLabel = new Label
                {
                    FontSize = 18,
                    Style = (Style)GetResource("lblCardHeaderRegular"),
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Center,
                    TextColor = (Color)GetResource("buttonBgColor")
                };
                phoneLabel.SetBinding(Label.TextProperty, "Phone");
                Grid.SetRow(phoneLabel, 0);
                Grid.SetColumn(phoneLabel, 1);

                // Each inflated contact gets its own recognizer on the phone label, so tapping the
                // number invokes the shared handler.
                var phoneTapRecognizer = new TapGestureRecognizer
                {
                    NumberOfTapsRequired = 1
                };
                phoneTapRecognizer.Tapped += HandlePhoneNumberTapped;
                phoneLabel.GestureRecognizers.Add(phoneTapRecognizer);
                contactGrid.Children.Add(phoneLabel);

                return contactGrid;
            });
        }

        private void PhonesStackLayout_ChildAdded(object sender, ElementEventArgs e)
        {
            // Elements that are not a View are skipped; the recognizer goes on the whole added
            // child, such as a contact grid.
            if (e?.Element is View view)
            {
                var tapGestureRecognizer = new TapGestureRecognizer
                {
                    NumberOfTapsRequired = 1
                };
                tapGestureRecognizer.Tapped += HandlePhoneNumberTapped;
                view.GestureRecognizers.Add(tapGestureRecognizer);
            }
        }
    }
}
