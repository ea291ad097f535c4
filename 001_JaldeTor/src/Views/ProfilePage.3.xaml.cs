using JaldeTor.ViewModels;
using Xamarin.Forms;

namespace JaldeTor.Views
{
    [Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class ProfilePage : BasePage
    {
    }
}
