using JaldeTor.Helpers;
using JaldeTor.ViewModels;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace JaldeTor.Views
{
    public partial class DentalCardPage : BasePage
    {
        public DentalCardPage()
        {
            // Builds the XAML layout; the view model is attached from XAML.
            InitializeComponent();
        }
    }
}
