/*
 * Builds a disabled list cell that shows a dependent's first and last names side by side as bold
 * labels bound to the cell's binding context. Each label's color and font come from page resources
 * first, then application resources, and its size depends on the platform.
 */
using Xamarin.Forms;

namespace JaldeTor{
	public partial class MedicalInfoPage : BasePage{
		
		private ViewCell CreateCoveredDependentCell() {
			// A disabled cell does not respond to taps or selection.
			var cell = new ViewCell { IsEnabled = false };
			var layout = new StackLayout {
				Orientation = StackOrientation.Horizontal,
				Padding = new Thickness(0, 5, 0, 0)
			};
			var firstNameLabel = CreateNameLabel("FirstName");
			firstNameLabel.HorizontalOptions = LayoutOptions.Start;
			layout.Children.Add(firstNameLabel);
			layout.Children.Add(CreateNameLabel("LastName"));
			cell.View = layout;
			return cell;
		}
		
		private Label CreateNameLabel(string bindingPath) {
			var label = new Label();
			// A missing key or a non-Color value leaves the default text color.
			if (FindResource("PrimaryTextColor") is Color color)
				label.TextColor = color;
			label.FontAttributes = FontAttributes.Bold;
			label.FontFamily = FindResource("FontMuliBold") as string;
			label.FontSize = PlatformFontSize();
			label.SetBinding(Label.TextProperty, bindingPath);
			return label;
		}
		
		private object FindResource(string key) {
			if (Resources != null && Resources.TryGetValue(key, out var value))
				return value;
			// A page resource wins over an application resource with the same key; null results
			// when neither has it.
			if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
				return value;
			return null;
		}
		
		private static double PlatformFontSize() {
			if (Device.RuntimePlatform == Device.Android || Device.RuntimePlatform == Device.iOS)
				return 18;
			// Platforms other than Android and iOS keep the Label's default size.
			return (double)Label.FontSizeProperty.DefaultValue;
		}
	}
}
