using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JaldeTor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DentalCardTemplate : ContentView
    {
        public DentalCardTemplate ()
        {
            InitializeComponent ();
            // AutomationId takes the runtime type name, so a subclass reports its own name, not
            // DentalCardTemplate.
            this.AutomationId = GetType().Name;
        }
    }
}
