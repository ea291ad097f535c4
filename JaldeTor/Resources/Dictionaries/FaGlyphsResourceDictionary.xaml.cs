/*
 * Compiled XAML resource dictionary; its constructor loads the entries declared in markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JaldeTor.Resources.Dictionaries
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FaGlyphsResourceDictionary : ResourceDictionary
	{
		public FaGlyphsResourceDictionary()
		{
			InitializeComponent();
		}
	}
}
