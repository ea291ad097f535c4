using JaldeTor.Models;
using JaldeTor.ViewModels;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JaldeTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfilePage : BasePage
    {
        private sealed partial class ba
        {
            /// <summary>
            /// Builds one row per CoveredDependent, with the first and last name side by side.
            /// </summary>
            internal object LoadDataTemplate()
            {
                // A disabled cell keeps the dependents list non-selectable.
                var cell = new ViewCell { IsEnabled = false };
                var layout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Padding = new Thickness(0, 5, 0, 0)
                };

                var firstNameLabel = CreateNameLabel();
                firstNameLabel.HorizontalOptions = LayoutOptions.Start;
                firstNameLabel.LineHeight = 1.4;
                firstNameLabel.SetBinding(Label.TextProperty, nameof(CoveredDependent.FirstName));
                layout.Children.Add(firstNameLabel);

                var lastNameLabel = CreateNameLabel();
                lastNameLabel.LineHeight = 1.4;
                lastNameLabel.SetBinding(Label.TextProperty, nameof(CoveredDependent.LastName));
                layout.Children.Add(lastNameLabel);

                cell.View = layout;
                return cell;
            }

            private Label CreateNameLabel()
            {
                // A missing colour key throws here, because null cannot be unboxed to Color. A
                // missing font key only leaves FontFamily null.
                var label = new Label
                {
                    TextColor = (Color)FindResource("solrolixLogoColor"),
                    FontAttributes = FontAttributes.None,
                    FontFamily = (string)FindResource("FontMuliRegular")
                };

                // Other platforms keep the default Label size.
                if (Device.RuntimePlatform == Device.Android || Device.RuntimePlatform == Device.iOS)
                    label.FontSize = 16;

                return label;
            }

            /// <summary>
            /// Looks the key up in each element of parentValues in order, so the first match wins
            /// and overrides application resources. Only if none has it does it fall back to
            /// Application.Current, then to null.
            /// </summary>
            private object FindResource(string key)
            {
                if (parentValues != null)
                {
                    foreach (var parent in parentValues.OfType<VisualElement>())
                    {
                        if (parent.Resources != null && parent.Resources.TryGetValue(key, out var value))
                            return value;
                    }
                }

                var appResources = Application.Current?.Resources;
                if (appResources != null && appResources.TryGetValue(key, out var appValue))
                    return appValue;

                return null;
            }
        }
    }
}
