using Xamarin.Forms;

namespace JaldeTor.Views
{
    public partial class DentalInfoPage : BasePage
    {
        private DataTemplate CreateMemberNameTemplate()
        {
            // The factory lambda runs once per displayed row, so each row gets its own labels and
            // bindings; sharing one Label instance across rows would not work.
            return new DataTemplate(() =>
            {
                Label nameTxt = new Label
                {
                    TextColor = (Color)Application.Current.Resources["PrimaryTextColor"],
                    FontAttributes = FontAttributes.Bold,
                    FontFamily = (string)Application.Current.Resources["FontMuliBold"],
                    FontSize = Device.OnPlatform(18, 18, 18),
                    HorizontalOptions = LayoutOptions.Start,
                };
                // Bindings resolve against the row's BindingContext, the member item, so the item
                // must expose FirstName and LastName properties.
                nameTxt.SetBinding(Label.TextProperty, "FirstName");
                Label NatxLbl = new Label
                {
                    TextColor = (Color)Application.Current.Resources["PrimaryTextColor"],
                    FontAttributes = FontAttributes.Bold,
                    FontFamily = (string)Application.Current.Resources["FontMuliBold"],
                    FontSize = Device.OnPlatform(18, 18, 18),
                    HorizontalOptions = LayoutOptions.Start,
                };
                NatxLbl.SetBinding(Label.TextProperty, "LastName");
                // Horizontal stacking places first and last name side by side.
                StackLayout cellView = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Padding = new Thickness(0, 5, 0, 0),
                    Children = {
                            nameTxt,NatxLbl
                            }
                };
                var cell = new ViewCell { View = cellView };
                // A disabled cell ignores taps, so rows cannot be selected.
                cell.IsEnabled = false;
                return cell;
            });
        }
    }
}
