/*
 * Compiled XAML resource dictionary; the constructor's InitializeComponent call loads its
 * markup-declared entries.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JaldeTor.Resources.Dictionaries {	
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class GlobalStylesResourceDictionary : ResourceDictionary {		

		public GlobalStylesResourceDictionary() {
			InitializeComponent();
		}
	}
}
