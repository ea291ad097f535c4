using System;
using System.Collections.Generic;
using System.Linq;
using JaldeTor.Models;
using JaldeTor.ViewModels;
using JaldeTor.Views;
using StandInPhone;
using Xamarin.Forms;
using Xunit;

namespace JaldeTor.Tests
{
    /// <summary>Every page of the app opens with its XAML and resources on the stand-in phone.</summary>
    [Collection("phone")]
    public class PageTests
    {
        private readonly PhoneFixture _phone;

        public PageTests(PhoneFixture phone)
        {
            _phone = phone;
        }

        [Fact]
        public void EveryPageOpens()
        {
            // SignIn also stores the dashboard in App.DashboardRs, where the pages look for it.
            var dashboard = PhoneFixture.SignIn("ann.lee@example.com", "Winter-2026");
            var claim = new Claim { ClaimNumber = "C-1001", PlanId = "GF", ClaimStatus = "Processed", ProviderName = "Springfield Family Practice" };
            var settings = new ClaimFilterSettings { CoveredDependents = dashboard.MemberInformation.CoveredDependents };
            // Factories rather than instances, so each page is constructed inside Show on the main
            // thread.
            var pages = new Func<Page>[]
            {
                () => new LoginPage(), () => new LoginPage("You have successfully signed out."), () => new MainPage(), () => new DashboardPage(),
                () => new MedicalInfoPage(), () => new DentalInfoPage(), () => new IdCardsListPage(), () => new MedicalIdCardPage(),
                () => new DentalCardPage(), () => new MedicalCardListPage(), () => new DentalCardListPage(), () => new CardListPage("GF"),
                () => new CardImagePage(), () => new ShareViaEmailPage("GF"), () => new ShareViaFaxPage("GF"), () => new ClaimsSummaryPage(),
                () => new ClaimsFilterPage(ref settings, () => { }), () => new ClaimDetailPage(claim), () => new ClaimEobPage(new ClaimEobViewModel()),
                () => new FindCareShellPage(), () => new MoreTabPage(), () => new ProfilePage(), () => new ContactUsPage(),
                () => new SignOutPopUpPage(), () => new SlideNavigationViewPage(), () => new LearnAboutSolrolixPage(),
            };
            var failures = new List<string>();
            foreach (var create in pages)
            {
                // Taken before Show, so only a crash caused by this page raises the count.
                var crashes = PhoneFixture.Crashes;
                var page = _phone.Show(create);
                _phone.Screen.Render();
                // Answering each dialog with its last button empties the list, so the next page is
                // not left under an open dialog.
                while (Phone.Dialogs.Any())
                {
                    Phone.Answer(Phone.Dialogs[0].Buttons.Last());
                }
                if (PhoneFixture.Crashes > crashes)
                {
                    // Names the page together with the latest crash line the phone recorded.
                    failures.Add($"{page.GetType().Name}: {Phone.Shown.LastOrDefault(s => s.StartsWith("[crash]"))}");
                }
            }
            Assert.Empty(failures);
        }
    }
}
