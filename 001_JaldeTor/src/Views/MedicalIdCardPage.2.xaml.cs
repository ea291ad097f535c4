using JaldeTor.Helpers;
using JaldeTor.ViewModels;
using JaldeTor.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JaldeTor.Views
{
    public partial class MedicalIdCardPage : BasePage
    {
        public MedicalIdCardPage()
        {
            // Builds the XAML elements first; the binding context and the later calls need them to
            // exist.
            InitializeComponent();
            BindingContext = LogicHandler.MedicalCardResponse;
            VB89GC();
            HideAddressRelatedContents();
        }
    }
}
