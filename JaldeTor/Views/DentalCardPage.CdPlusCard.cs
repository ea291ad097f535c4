/*
 * Builds the front and back faces of a dental card in code, each as a plain vertical stack of
 * labels, logo images and, on the back, one button. Neither method sets a binding context, so
 * every binding path here resolves against the context the returned view inherits once it is
 * placed in the page. Both methods are static, and each call builds a new tree that is not shared.
 */
using FFImageLoading.Forms;
using JaldeTor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JaldeTor.Views
{
    public partial class DentalCardPage : BasePage
    {
        private static View CreateFrontCardContent()
        {
            var memberIdLabel = new Label();
            memberIdLabel.SetBinding(Label.TextProperty, "FrontDentalDpPayload.MemberId");

            var coverageTypeLabel = new Label();
            coverageTypeLabel.SetBinding(Label.TextProperty, "FrontDentalDpPayload.CoverageType");

            var cdLogo = new CachedImage();
            // Visibility and source are bound separately for each logo, so the context decides
            // which logo shows; if both visibility flags are true, both logos appear one under the
            // other.
            cdLogo.SetBinding(VisualElement.IsVisibleProperty, "DpCdLogoIsVisible");
            cdLogo.SetBinding(CachedImage.SourceProperty, "DpCdLogoImg");

            var cignaLogo = new CachedImage();
            cignaLogo.SetBinding(VisualElement.IsVisibleProperty, "DpCignaLogoIsVisible");
            cignaLogo.SetBinding(CachedImage.SourceProperty, "DpCignaLogoImg");

            return new StackLayout
            {
                Children = { memberIdLabel, coverageTypeLabel, cdLogo, cignaLogo }
            };
        }

        private static View CreateBackCardContent()
        {
            var webUrlLabel = new Label();
            webUrlLabel.SetBinding(Label.TextProperty, "BackDentalDpPayload.WebUrl");
            // Tapping the web address runs the bound command with the same address string as its
            // parameter, so the text shown and the value passed always match.
            var webUrlTap = new TapGestureRecognizer();
            webUrlTap.SetBinding(TapGestureRecognizer.CommandProperty, "OpenWebCommand");
            webUrlTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, "BackDentalDpPayload.WebUrl");
            webUrlLabel.GestureRecognizers.Add(webUrlTap);

            var contactInfoLabel = new Label();
            contactInfoLabel.SetBinding(Label.TextProperty, "BackDentalDpPayload.ContactInfo");
            var contactInfoTap = new TapGestureRecognizer();
            // The phone command gets the whole displayed contact text as its parameter, not a
            // separate number field.
            contactInfoTap.SetBinding(TapGestureRecognizer.CommandProperty, "PhoneNumberCommand");
            contactInfoTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, "BackDentalDpPayload.ContactInfo");
            contactInfoLabel.GestureRecognizers.Add(contactInfoTap);

            var titleLabel = new Label();
            titleLabel.SetBinding(Label.TextProperty, "BackDentalDpPayload.SolrolixTitle");

            var addressLabel = new Label();
            addressLabel.SetBinding(Label.TextProperty, "BackDentalDpPayload.Address");

            var cityStateLabel = new Label();
            cityStateLabel.SetBinding(Label.TextProperty, "BackDentalDpPayload.CityStateCode");

            var disclaimerLabel = new Label();
            disclaimerLabel.SetBinding(Label.TextProperty, "BackDentalDpPayload.BackDisclaimerTxt");

            var planIdLabel = new Label();
            planIdLabel.SetBinding(Label.TextProperty, "CdPlusPlanId");

            // The button text is fixed, while its parameter binds to the same plan id that the
            // label above shows.
            var shareButton = new Button { Text = "View CD Plus Dental Card" };
            shareButton.SetBinding(Button.CommandProperty, "ViewShareCardCommand");
            shareButton.SetBinding(Button.CommandParameterProperty, "CdPlusPlanId");

            var secondDisclaimerLabel = new Label();
            secondDisclaimerLabel.SetBinding(Label.TextProperty, "BackDentalDpPayload.BackDisclaimerTxt1");

            // Children stack top to bottom in this order, which places the second disclaimer below
            // the button.
            return new StackLayout
            {
                Children =
                {
                    webUrlLabel,
                    contactInfoLabel,
                    titleLabel,
                    addressLabel,
                    cityStateLabel,
                    disclaimerLabel,
                    planIdLabel,
                    shareButton,
                    secondDisclaimerLabel
                }
            };
        }
    }
}
