/*
 * Builds the medical info page, binds it to a view model that is given the page itself, and logs
 * an analytics event named after the page whenever it appears.
 */
using JaldeTor.Resources;
using JaldeTor.Services;
using JaldeTor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Microsoft.AppCenter.Analytics;

namespace JaldeTor
{	
	public partial class MedicalInfoPage : BasePage
	{
		public MedicalInfoPage ()
		{
            InitializeComponent();

            BindingContext = new MedicalInfoViewModel(this);

            // GetType returns the runtime type, so a subclass would get its own automation id.
            AutomationId = GetType().Name;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            Analytics.TrackEvent(this.GetType().Name);
        }
    }
}
