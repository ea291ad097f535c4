/*
 * Builds the list cell template that shows a member's first and last name side by side in bold,
 * bound to each item's FirstName and LastName. Both labels take their color and font from
 * resources, searched on the page first and then on the application, and keep their defaults when
 * a key is missing.
 */
using System.Drawing;
using System.Net.Http.Headers;
using Syncfusion.SfPdfViewer.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace JaldeTor.Views
{
    public partial class DentalInfoPage : BasePage
    {
        private DataTemplate CreateMemberNameTemplate()
        {
            // The factory runs for each cell created, so every cell gets its own labels, bound to
            // that cell's item.
            return new DataTemplate(() =>
            {
                var firstNameLabel = CreateNameLabel("FirstName");
                firstNameLabel.HorizontalOptions = LayoutOptions.Start;

                var lastNameLabel = CreateNameLabel("LastName");

                var layout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Padding = new Thickness(0, 5, 0, 0)
                };
                layout.Children.Add(firstNameLabel);
                layout.Children.Add(lastNameLabel);

                return new ViewCell
                {
                    IsEnabled = false,
                    View = layout
                };
            });
        }

        private Label CreateNameLabel(string bindingPath)
        {
            var label = new Label
            {
                FontAttributes = FontAttributes.Bold
            };

            var textColor = GetStaticResource("PrimaryTextColor");
            // A missing key returns null and fails this type test, so the default text color
            // stays.
            if (textColor is Xamarin.Forms.Color color)
            {
                label.TextColor = color;
            }

            label.FontFamily = GetStaticResource("FontMuliBold") as string;

            if (Device.RuntimePlatform == Device.Android || Device.RuntimePlatform == Device.iOS)
            {
                label.FontSize = 18d;
            }

            label.SetBinding(Label.TextProperty, bindingPath);
            return label;
        }

        private object GetStaticResource(string key)
        {
            object value;
            // Page resources are checked first, so a page key shadows an application key of the
            // same name.
            if (Resources != null && Resources.TryGetValue(key, out value))
            {
                return value;
            }
            if (Application.Current != null && Application.Current.Resources != null
                && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }
    }
}
