using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JaldeTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimsSummaryPage : BasePage
    {
        public ClaimsSummaryPage()
        {
            InitializeComponent();
            Title = "Claims Summary";
            InitializeEmailTapGestureRecognizer();
            SendScreenViewHit(Title);
        }
    }
}
