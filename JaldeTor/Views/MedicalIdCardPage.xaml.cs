/*
 * Drives a medical ID card page: it binds a MedicalCardViewModel and sets three layout templates,
 * then on each appearance loads card details or shows the empty view, and it dials tapped phone
 * labels.
 */
using Microsoft.AppCenter.Analytics;
using JaldeTor.ViewModels;
using System;
using Xamarin.Forms;

namespace JaldeTor.Views
{
    public partial class MedicalIdCardPage : BasePage
    {
        private readonly MedicalCardViewModel _viewModel;

        public MedicalIdCardPage()
        {
            BindingContext = _viewModel = new MedicalCardViewModel(this);
            // Templates are set after InitializeComponent because the named layouts exist only
            // once the XAML loads.
            InitializeComponent();
            BindableLayout.SetItemTemplate(_logoStackLayout, CreateLogoTemplate());
            BindableLayout.SetItemTemplate(_phonesStackLayout, CreateHelpfulContactTemplate());
            BindableLayout.SetItemTemplate(_precertificationStackLayout, new DataTemplate(LoadDataTemplate));
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            Analytics.TrackEvent(GetType().Name);
            // After an earlier view-model error, reappearing skips both loading and the empty
            // view.
            if (!_viewModel.IsErrorOccurred)
            {
                // Without a dashboard medical plan, nothing is fetched.
                if (App.DashboardRs.MedicalPlan != null)
                    await _viewModel.ExecuteGetMedicalIdDetailsCommand().ConfigureAwait(false);
                else
                    _viewModel.ShowEmptyView();
            }
        }

        private void HandlePhoneNumberTapped(object sender, EventArgs e)
        {
            var phoneDialer = Plugin.Messaging.CrossMessaging.Current.PhoneDialer;
            if (!phoneDialer.CanMakePhoneCall) 
                return;

            // The label's text is the dialed number, and any other sender or blank text is
            // ignored.
            if (!(sender is Label view) || string.IsNullOrWhiteSpace(view.Text))
                return;
            Analytics.TrackEvent(view.Text);
            phoneDialer.MakePhoneCall(view.Text);
        }
    }
}
