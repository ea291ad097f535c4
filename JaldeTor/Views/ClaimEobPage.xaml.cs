/*
 * Binds the page to the given view model, logs an analytics event on each appearance, and extends
 * the app session whenever the PDF viewer changes page.
 */
using JaldeTor.ViewModels;
using Syncfusion.SfPdfViewer.XForms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms;
using Microsoft.AppCenter.Analytics;

namespace JaldeTor.Views {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimEobPage : BasePage {
        public ClaimEobPage(ClaimEobViewModel viewModel) {
            InitializeComponent();
            BindingContext = viewModel;
            PdfViewer.PageChanged += PdfViewer_PageChanged;
        }

        protected override void OnAppearing() {
            base.OnAppearing();
            // The event is named after the runtime type, so a subclass reports its own name.
            Analytics.TrackEvent(GetType().Name);
        }

        void PdfViewer_PageChanged(object sender, PageChangedEventArgs args) {
            // Turning pages counts as user activity.
            App.ExtendSession();
        }
    }
}
