/*
 * Code-behind for a XAML resource dictionary compiled ahead of time; the constructor loads its
 * entries through InitializeComponent.
 */
namespace JaldeTor.Resources.Dictionaries
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimStatusResourceDictionary : ResourceDictionary
    {
        public ClaimStatusResourceDictionary()
        {
            InitializeComponent();
        }
    }
}
