using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JaldeTor
{
	public partial class DentalCardInfoTemplate : ContentView
	{
		public DentalCardInfoTemplate()
		{
			// Loads the paired XAML layout; without it the view stays empty.
			InitializeComponent();
		}
	}
}
