/*
 * Loads the page's compiled XAML layout, then binds it to a view model that is handed this page.
 */
using JaldeTor.ViewModels;
using Xamarin.Forms.Xaml;

namespace JaldeTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DentalInfoPage : BasePage
    {      
        public DentalInfoPage()
        {
            InitializeComponent();
            // Page and view model now reference each other: the view model through its constructor
            // argument.
            BindingContext = new DentalInfoViewModel(this);
        }        
    }
}
