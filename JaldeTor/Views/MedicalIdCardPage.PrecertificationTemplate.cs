/*
 * Builds the view for one contact row: a two-column grid with the contact's name on the left and a
 * tappable phone number on the right. Both labels get their text from bindings to Name and Phone,
 * so the row shows data only once its BindingContext supplies those properties.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;
using System.Net.Http.Headers;
using JaldeTor.Models;

namespace JaldeTor.Views
{
    public partial class MedicalIdCardPage : BasePage
    {
        /// <summary>
        /// Each call returns a new grid with its own labels and tap recognizer.
        /// </summary>
        private View LoadDataTemplate()
        {
            var grid = new Grid
            {
                Margin = new Thickness(0, 12, 0, 10)
            };
            // Star widths share the width in proportion, 60:40. For example, 300 units of width
            // gives 180 to the name and 120 to the phone.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40, GridUnitType.Star) });

            var nameLabel = new Label
            {
                MaxLines = 5,
                FontSize = 18
            };
            Grid.SetRow(nameLabel, 0);
            Grid.SetColumn(nameLabel, 0);
            nameLabel.Style = (Style)GetResource("lblCardHeaderRegular");
            // This is set after the style is applied, so it overrides any font attributes that
            // style sets for this label.
            nameLabel.FontAttributes = FontAttributes.None;
            nameLabel.SetBinding(Label.TextProperty, nameof(AuthorizationContact.Name));
            grid.Children.Add(nameLabel);

            var phoneLabel = new Label
            {
                FontSize = 18
            };
            Grid.SetRow(phoneLabel, 0);
            Grid.SetColumn(phoneLabel, 1);
            phoneLabel.Style = (Style)GetResource("lblCardHeaderRegular");
            phoneLabel.SetBinding(Label.TextProperty, nameof(AuthorizationContact.Phone));
            phoneLabel.HorizontalTextAlignment = TextAlignment.Start;
            phoneLabel.VerticalTextAlignment = TextAlignment.Center;
            phoneLabel.TextColor = (Color)GetResource("buttonBgColor");

            var phoneTap = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1
            };
            // A single tap on the phone label calls HandlePhoneNumberTapped.
            phoneTap.Tapped += HandlePhoneNumberTapped;
            phoneLabel.GestureRecognizers.Add(phoneTap);
            grid.Children.Add(phoneLabel);

            return grid;
        }
    }
}
