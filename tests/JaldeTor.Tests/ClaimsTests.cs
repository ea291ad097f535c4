using System;
using System.Linq;
using JaldeTor.Models;
using JaldeTor.Services;
using JaldeTor.Helpers;
using JaldeTor.ViewModels;
using JaldeTor.Views;
using StandInPhone;
using Xamarin.Forms;
using Xunit;

namespace JaldeTor.Tests
{
    /// <summary>Claims: the list, the filter, a claim's detail and its EOB, against the stand-in member API.</summary>
    [Collection("phone")]
    public class ClaimsTests : IDisposable
    {
        private readonly PhoneFixture _phone;

        /// <summary>
        /// xUnit builds the class anew for each test, so the shared phone is cleared before every
        /// test; the "phone" collection keeps these tests from running in parallel.
        /// </summary>
        public ClaimsTests(PhoneFixture phone)
        {
            _phone = phone;
            PhoneFixture.Clear();
        }

        public void Dispose() => _phone.UseData(data => { });

        private void OpenClaimsTab(string userName, string password)
        {
            PhoneFixture.SignIn(userName, password);
            _phone.Show(() => new MainPage());
            _phone.Screen.Render();
            // Tab 3 is Claims on the main page's tab strip.
            Assert.Null(_phone.Screen.Execute("tab 3"));
        }

        [Fact]
        public void TheClaimsTabListsTheMembersClaimsOrSaysThereAreNone()
        {
            OpenClaimsTab("ann.lee@example.com", "Winter-2026");
            _phone.See("Displaying 4 Claims");
            var text = _phone.Text;
            Assert.Contains("The last 18 months of claims history", text);
            // The shown range runs from 300 to 12 days before today.
            Assert.Contains($"{DateTime.Today.AddDays(-300):MM/dd/yyyy}-{DateTime.Today.AddDays(-12):MM/dd/yyyy}", text);
            // Dropping "\r" and every ". " makes the check work with either line ending and
            // requires the provider name to end its line.
            Assert.Contains("Springfield Family Practice\n", text.Replace("\r", "").Split(". ").Aggregate((a, b) => a + b));
            Assert.Contains("Not Yet Determined", text);
            Assert.Contains("$1,234.50", text);

            OpenClaimsTab("ben.ortiz@example.com", "Summer-2026");
            _phone.See("There are no claims");
            Assert.DoesNotContain("Displaying", _phone.Text);
        }

        [Fact]
        public void TheFilterNarrowsTheListAndCancelClearsIt()
        {
            OpenClaimsTab("ann.lee@example.com", "Winter-2026");
            _phone.See("Displaying 4 Claims");
            _phone.Tap("Filter");
            _phone.Tap("[ ] Sam");
            _phone.Tap("VIEW 2 CLAIMS");
            _phone.See("Displaying 2 Claims");
            // One dependent chosen counts as one filter.
            Assert.Equal(1, Phone.Invoke(() => ((ClaimsSummaryViewModel)((NavigationPage)((MainPage)Application.Current.MainPage.Navigation.NavigationStack[0]).CurrentPage).CurrentPage.BindingContext).FilterCount));

            _phone.Tap("Filter");
            _phone.Tap("CANCEL");
            _phone.See("Displaying 4 Claims");
        }

        [Fact]
        public void TheFilterRulesAndGroupsOrChoicesAndAlwaysApplyTheDateWindow()
        {
            var dashboard = PhoneFixture.SignIn("ann.lee@example.com", "Winter-2026");
            var claims = new AzureDataStore(App.SolrolixApiClient, new Logging()).GetClaims(1, 50, Guid.NewGuid(), Guid.NewGuid()).Result.Payload.Claims;
            var settings = new ClaimFilterSettings { CoveredDependents = dashboard.MemberInformation.CoveredDependents, StableClaims = claims.ToList() };
            var filter = Phone.Invoke(() => new ClaimFilterViewModel(ref settings));
            string[] Matches() => settings.FilteredClaims.Select(c => c.ClaimNumber).OrderBy(n => n).ToArray();
            // IsSelected is set on the dependent directly, so the count and the filter are rerun
            // here.
            void Select(string firstName, bool selected) => Phone.Invoke(() =>
            {
                settings.CoveredDependents.Single(d => d.FirstName == firstName).IsSelected = selected;
                filter.FilterCount = filter.CountFilters();
                filter.FilterClaims();
            });

            // Four claims at three per page leave only the fourth on page 2.
            Assert.Equal(new[] { "C-1004" }, new AzureDataStore(App.SolrolixApiClient, new Logging()).GetClaims(2, 3, Guid.NewGuid(), Guid.NewGuid()).Result.Payload.Claims.Select(c => c.ClaimNumber));
            Phone.Invoke(() => filter.InitFilter());
            Assert.Equal(4, Matches().Length);
            // Dental alone matches C-1003 and C-1004; adding medical widens to all four, so plans
            // combine with OR.
            Phone.Invoke(() => filter.DentalPlanIsChecked = true);
            Assert.Equal(new[] { "C-1003", "C-1004" }, Matches());
            Phone.Invoke(() => filter.MedicalPlanIsChecked = true);
            Assert.Equal(4, Matches().Length);
            Phone.Invoke(() => filter.MedicalPlanIsChecked = false);
            // Dependents narrow within the plan choice: Sam gives one claim, Sam or Ann two.
            Select("Sam", true);
            Assert.Equal(new[] { "C-1004" }, Matches());
            Select("Ann", true);
            Assert.Equal(new[] { "C-1003", "C-1004" }, Matches());
            // Adding thirty days leaves nothing, which disables the button.
            Phone.Invoke(() => filter.ThirtyDaysIsChecked = true);
            Assert.Empty(Matches());
            Assert.Equal(("NO RESULTS FOUND", false, 3), (filter.ViewClaimsButtonMessage, filter.ViewClaimsButtonEnabled, filter.FilterCount));

            Phone.Invoke(() => filter.ClearAllFilters.Execute(null));
            Assert.Equal((4, "VIEW 4 CLAIMS", false, 0), (Matches().Length, filter.ViewClaimsButtonMessage, filter.ClearAllIsEnabled, filter.FilterCount));
            // Sixty days keeps two claims and ninety three.
            Phone.Invoke(() => filter.SixtyDaysIsChecked = true);
            Assert.Equal(new[] { "C-1001", "C-1002" }, Matches());
            Phone.Invoke(() => filter.NinetyDaysIsChecked = true);
            Assert.Equal(3, Matches().Length);
            Phone.Invoke(() => filter.YearToDateIsChecked = true);
            Assert.Equal("VIEW 4 CLAIMS", filter.ViewClaimsButtonMessage);
        }

        [Fact]
        public void AClaimOpensItsDetailThatDialsAndCloses()
        {
            OpenClaimsTab("ann.lee@example.com", "Winter-2026");
            _phone.Tap("Lakeside Pediatrics");
            PhoneFixture.Until(() => PhoneFixture.Top is ClaimDetailPage, "the claim detail");
            _phone.See("C-1002");
            _phone.See("Sam Lee");
            _phone.Tap("(800) 555-0100");
            PhoneFixture.Until(() => Phone.Shown.LastOrDefault() == "[dialer] calling (800) 555-0100", "the dialer");
            _phone.Tap("[button] Close");
            PhoneFixture.Until(() => PhoneFixture.Top == null, "the detail to close");
        }

        [Fact]
        public void TheEobRowShowsThePdfAndBackReturns()
        {
            OpenClaimsTab("ann.lee@example.com", "Winter-2026");
            _phone.Tap("Springfield Family Practice");
            _phone.Tap("View Explanation of Benefits (EOB)");
            _phone.See("PDF document: ");
            Assert.Null(_phone.Screen.Execute("back"));
            PhoneFixture.Until(() => PhoneFixture.Top is ClaimDetailPage, "the claim detail again");
        }

        [Fact]
        public void ServerErrorsShowTheOverlayOrTheAlert()
        {
            OpenClaimsTab("ann.lee@example.com", "Winter-2026");
            _phone.Tap("Springfield Family Practice");
            _phone.See("View Explanation of Benefits (EOB)");
            // After Stop, the EOB tap must raise this alert.
            _phone.Stop();
            _phone.Tap("View Explanation of Benefits (EOB)");
            PhoneFixture.Answer("Something's not working right", "OK");

            _phone.Show(() => new ClaimsSummaryPage());
            _phone.See(LocaleConstants.DataMissingMessage.Substring(0, 40));
        }
    }
}
