/*
 * Renders the main page, the dashboard and the medical and dental benefit pages for a signed-in
 * member, then checks the rendered text or the view model bound to the page. Every test signs in
 * through PhoneFixture first, and some then edit App.DashboardRs so that later view models see the
 * changed data. The constructor runs before each test and resets the fixture and App.SelectedPage.
 * Both are static, so without the reset a tab chosen in one test would carry into the next. The
 * phone collection keeps these tests from running alongside the other classes that share the
 * fixture.
 */
using System.Linq;
using JaldeTor.Helpers;
using JaldeTor.Models;
using JaldeTor.ViewModels;
using JaldeTor.Views;
using StandInPhone;
using Xamarin.Forms;
using Xunit;

namespace JaldeTor.Tests
{
    /// <summary>The main page, the dashboard and the medical and dental benefits, fed by the stand-in's member info.</summary>
    [Collection("phone")]
    public class DashboardTests
    {
        private readonly PhoneFixture _phone;

        public DashboardTests(PhoneFixture phone)
        {
            _phone = phone;
            PhoneFixture.Clear();
            App.SelectedPage = 0;
        }

        [Fact]
        public void TheMainPageHasFiveTabsAndSignOut()
        {
            PhoneFixture.SignIn("ben.ortiz@example.com", "Summer-2026");
            _phone.Show(() => new MainPage());
            var text = _phone.Text;
            // The asterisk marks the current tab, and it is the first one because the constructor
            // set SelectedPage to 0.
            Assert.Contains("[tab 1*] Dashboard  [tab 2] ID Cards  [tab 3] Claims  [tab 4] Find Care  [tab 5] More", text);
            Assert.Contains("SIGN OUT", text);
        }

        [Fact]
        public void TheDashboardWelcomesTheMemberWithATabPerKindOfPlanAndKeepsTheChosenTab()
        {
            PhoneFixture.SignIn("ann.lee@example.com", "Winter-2026");
            var dashboard = _phone.Show(() => new DashboardPage());
            Assert.Contains("Welcome, Ann", _phone.Text);
            // A member with medical and dental plans gets one tab per kind of plan, in that order.
            Assert.Equal(new[] { "MEDICAL", "DENTAL" }, Phone.Invoke(() => dashboard.Children.Select(c => c.Title).ToArray()));
            // Execute returns null when the command works. The harness counts tabs from 1 while
            // SelectedPage counts from 0, so tab 2 stores 1.
            Assert.Null(_phone.Screen.Execute("tab 2"));
            Assert.Equal(1, App.SelectedPage);

            // The next member has only a medical plan, so the stored index 1 has no tab. The new
            // dashboard must fall back to MEDICAL, and an unchanged Crashes count shows it did so
            // without an unhandled exception.
            PhoneFixture.SignIn("ben.ortiz@example.com", "Summer-2026");
            var crashes = PhoneFixture.Crashes;
            dashboard = _phone.Show(() => new DashboardPage());
            Assert.Equal("MEDICAL", Phone.Invoke(() => dashboard.CurrentPage.Title));
            Assert.Equal(crashes, PhoneFixture.Crashes);
        }

        [Fact]
        public void MedicalBenefitsShowThePlanCopaysDependentsAndAccumulators()
        {
            PhoneFixture.SignIn("ann.lee@example.com", "Winter-2026");
            var page = _phone.Show(() => new MedicalInfoPage());
            var viewModel = Phone.Invoke(() => (MedicalInfoViewModel)page.BindingContext);
            var text = _phone.Text;
            Assert.Contains("FYI: your dental plans are on the DENTAL tab.", text);
            Assert.Contains("$1,250.50", text);
            // The progress bar is amount spent over the limit: 350 of 700 renders as 50%.
            Assert.Contains("You have spent $350.00 out of $700.", text);
            Assert.Contains("[progress 50%]", text);
            Assert.Contains("Sam", text);
            // The plan name stays hidden until the plan information section is opened. The two
            // commands below open it along with the copays section.
            Assert.DoesNotContain("High Option Medical FEHB", text);

            Phone.Invoke(() => viewModel.PlanInformationClick.Execute(null));
            Phone.Invoke(() => viewModel.CopaysClick.Execute(null));
            text = _phone.Text;
            Assert.Contains("High Option Medical FEHB", text);
            Assert.Contains("[image caret_down.png]", text);
            Assert.Contains("Non-Preferred Brand", text);
        }

        [Fact]
        public void AccumulatorsShowByPlanNameAndCoverageAndFallBackToNa()
        {
            PhoneFixture.SignIn("ben.ortiz@example.com", "Summer-2026");
            var ben = Phone.Invoke(() => new MedicalInfoViewModel(new ContentPage()));
            // For this medical-only plan, the individual deductible and in-network out-of-pocket
            // accumulators show and the family one does not. A missing termination date shows as
            // n/a, and neither the HRA section nor the FYI message is displayed.
            Assert.True(ben.IndividualDeductibleData.IsVisible);
            Assert.True(ben.IndividualInNetworkOutOfPocketMaximumData.IsVisible);
            Assert.False(ben.FamilyDeductibleData.IsVisible);
            Assert.Equal("n/a", ben.TerminationDate);
            Assert.False(ben.HraVisible);
            Assert.False(ben.IsFyiMessageViewDisplayed);

            // Changing only the plan name hides the individual deductible, so which accumulators
            // show depends on the plan name. The edit stays in App.DashboardRs for the view models
            // built below.
            App.DashboardRs.MedicalPlan.PlanName = "Elevate Medical Plan";
            var elevate = Phone.Invoke(() => new MedicalInfoViewModel(new ContentPage()));
            Assert.False(elevate.IndividualDeductibleData.IsVisible);

            // With one copay left the section still shows and the first copay fills the primary
            // care amount. The specialist amount is left null rather than raising an error.
            App.DashboardRs.MedicalPlan.CopayInformation.Copays = App.DashboardRs.MedicalPlan.CopayInformation.Copays.Take(1).ToArray();
            var oneCopay = Phone.Invoke(() => new MedicalInfoViewModel(new ContentPage()));
            Assert.Equal((true, "$25", null), (oneCopay.CopaysVisibility, oneCopay.PrimaryCarePhysicianAmount, oneCopay.SpecialistAmount));
        }

        [Fact]
        public void TappingAnAccumulatorShowsItsHelp()
        {
            PhoneFixture.SignIn("ann.lee@example.com", "Winter-2026");
            var page = _phone.Show(() => new MedicalInfoPage());
            // Tappable lines render as a number, a dot and a label, and the tap command takes the
            // number before the first dot.
            var line = _phone.Screen.Render().First(l => l.EndsWith(". Individual Deductible"));
            Assert.Null(_phone.Screen.Execute("tap " + line.Trim().Split('.')[0]));
            var viewModel = Phone.Invoke(() => (MedicalInfoViewModel)page.BindingContext);
            Assert.True(viewModel.IsPopUpVisible);
            Assert.Equal("Individual Deductible", viewModel.ToastTitle);
            // The help text comes from AccumulatorHelpTxt, indexed by the integer value of the
            // Accumulators enum.
            Assert.Equal(AppConstants.AccumulatorHelpTxt[(int)Accumulators.IndividualDeductible], viewModel.ToastMessage);
        }

        [Fact]
        public void DentalBenefitsShowBothPlansAndTheMaximumsHelp()
        {
            PhoneFixture.SignIn("ann.lee@example.com", "Winter-2026");
            var page = _phone.Show(() => new DentalInfoPage());
            var text = _phone.Text;
            Assert.Contains("FEDVIP Dental Standard", text);
            Assert.Contains("Calendar Year Maximum: $1,500", text);
            Assert.Contains("CD Plus Dental", text);
            // The help icon line is found by its image marker and tapped by its number, as above,
            // and its toast carries the calendar-year maximum title.
            var line = _phone.Screen.Render().First(l => l.EndsWith("[image question_circle.png]"));
            Assert.Null(_phone.Screen.Execute("tap " + line.Trim().Split('.')[0]));
            Assert.Equal(AppConstants.CalendarYearMaxTitle, Phone.Invoke(() => ((DentalInfoViewModel)page.BindingContext).ToastTitle));
        }

        [Fact]
        public void MissingMemberDataShowsTheOverlayInsteadOfCrashing()
        {
            // This member's sign-in returns no member information, and replacing App.DashboardRs
            // with an empty one leaves every page without data.
            Assert.Null(PhoneFixture.SignIn("cara.diaz@example.com", "Autumn-2026").MemberInformation);
            App.DashboardRs = new DashboardRs();
            var crashes = PhoneFixture.Crashes;
            _phone.Show(() => new MainPage());
            Assert.Contains(LocaleConstants.DataMissingMessage, _phone.Text);
            // The missing-data overlay stays after another tab command, and the Crashes count does
            // not change, so missing data shows a message instead of throwing.
            Assert.Null(_phone.Screen.Execute("tab 7"));
            Assert.Contains(LocaleConstants.DataMissingMessage, _phone.Text);
            Assert.Equal(crashes, PhoneFixture.Crashes);
        }
    }
}
