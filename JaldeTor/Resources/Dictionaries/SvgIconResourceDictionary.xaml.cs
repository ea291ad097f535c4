/*
 * Compiled XAML resource dictionary whose constructor loads the entries declared in markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JaldeTor.Resources.Dictionaries
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SvgIconResourceDictionary : ResourceDictionary
	{
		public SvgIconResourceDictionary()
		{
			InitializeComponent();
		}
	}
}
