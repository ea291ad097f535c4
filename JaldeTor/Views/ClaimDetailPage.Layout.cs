/*
 * Builds the claim detail screen in code, binding controls by name to the binding context; tapping
 * the EOB row or phone number runs bound commands.
 */
using System.Diagnostics;
using JaldeTor.ViewModels;
using Xamarin.Forms;

namespace JaldeTor.Views
{
    public partial class ClaimDetailPage : BasePage
    {
        private Label ClaimStatusLabel;

        private void InitializeComponent()
        {
            var closeButton = new Button { Text = "Close" };
            closeButton.SetBinding(Button.CommandProperty, nameof(ClaimDetailViewModel.DismissClaimDetail));

            var providerNameLabel = new Label();
            providerNameLabel.SetBinding(Label.TextProperty, nameof(ClaimDetailViewModel.ProviderName));

            ClaimStatusLabel = new Label();
            ClaimStatusLabel.SetBinding(Label.TextProperty, nameof(ClaimDetailViewModel.ClaimStatus));

            var memberFullNameLabel = new Label();
            memberFullNameLabel.SetBinding(Label.TextProperty, nameof(ClaimDetailViewModel.MemberFullName));

            var planTypeLabel = new Label();
            planTypeLabel.SetBinding(Label.TextProperty, nameof(ClaimDetailViewModel.PlanType));

            var dateOfServiceLabel = new Label();
            dateOfServiceLabel.SetBinding(Label.TextProperty, nameof(ClaimDetailViewModel.DateOfService));

            var claimNumberLabel = new Label();
            claimNumberLabel.SetBinding(Label.TextProperty, nameof(ClaimDetailViewModel.ClaimNumber));

            var eobIcon = new Image();
            eobIcon.SetBinding(IsVisibleProperty, nameof(ClaimDetailViewModel.EobIconVisible));

            var eobCtaLabel = new Label();
            eobCtaLabel.SetBinding(Label.TextProperty, nameof(ClaimDetailViewModel.EobCta));

            var eobTap = new TapGestureRecognizer();
            eobTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(ClaimDetailViewModel.ShowEobCommand));

            var eobSection = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { eobIcon, eobCtaLabel }
            };
            eobSection.SetBinding(HeightRequestProperty, nameof(ClaimDetailViewModel.EobSectionHeight));
            eobSection.GestureRecognizers.Add(eobTap);

            var phoneTap = new TapGestureRecognizer();
            phoneTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(ClaimDetailViewModel.PhoneNumberCommand));
            phoneTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, nameof(ClaimDetailViewModel.CustomerServiceNumber));

            var customerServiceNumberLabel = new Label();
            customerServiceNumberLabel.SetBinding(Label.TextProperty, nameof(ClaimDetailViewModel.CustomerServiceNumber));
            customerServiceNumberLabel.GestureRecognizers.Add(phoneTap);

            Content = new ScrollView
            {
                Content = new StackLayout
                {
                    Children =
                    {
                        closeButton,
                        providerNameLabel,
                        ClaimStatusLabel,
                        memberFullNameLabel,
                        planTypeLabel,
                        dateOfServiceLabel,
                        claimNumberLabel,
                        eobSection,
                        customerServiceNumberLabel
                    }
                }
            };
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            // Logs each property change before the base handler runs.
            Debug.WriteLine($"------- BASEPAGE PROPERTYCHANGED EVENT < {propertyName} > ---------");

            base.OnPropertyChanged(propertyName);
        }
    }
}
