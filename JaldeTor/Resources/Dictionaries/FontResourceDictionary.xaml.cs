/*
 * XAML-compiled resource dictionary whose constructor loads the entries its markup declares.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JaldeTor.Resources.Dictionaries
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FontResourceDictionary : ResourceDictionary
	{
		public FontResourceDictionary()
		{
			InitializeComponent();
		}
	}
}
