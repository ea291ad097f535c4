/*
 * Exercises the login page and its view model: signing in, field validation, a wrong password, a
 * stopped server, remembering the user name, showing the password, the update prompts and the root
 * warning. Open resets the fixture, shows the page, clears the root warning and returns the page
 * with its view model. SignIn fills the entries and clicks the button, each found by AutomationId,
 * all through Phone.Invoke. Dispose runs after each test and calls UseData with an action that
 * sets nothing, so the version overrides one test adds are not left for the next.
 */
using System;
using System.Linq;
using JaldeTor.Helpers;
using JaldeTor.ViewModels;
using JaldeTor.Views;
using StandInPhone;
using Xamarin.Forms;
using Xunit;

namespace JaldeTor.Tests
{
    /// <summary>The login page and its view model on the stand-in phone, against the stand-in servers.</summary>
    [Collection("phone")]
    public class LoginTests : IDisposable
    {
        private readonly PhoneFixture _phone;

        public LoginTests(PhoneFixture phone)
        {
            _phone = phone;
        }

        public void Dispose() => _phone.UseData(data => { });

        /// <summary>Opens the login page as the app does and answers the root warning this machine may give.</summary>
        private (LoginPage Page, LoginViewModel ViewModel) Open()
        {
            PhoneFixture.Clear();
            var page = _phone.Show(() => new LoginPage());
            PhoneFixture.AnswerRootWarning();
            return (page, Phone.Invoke(() => (LoginViewModel)page.BindingContext));
        }

        /// <summary>
        /// Fills both entries and clicks the button inside one Phone.Invoke. The local Entry
        /// function may be declared after its use, as C# allows.
        /// </summary>
        private static void SignIn(LoginPage page, string userName, string password) => Phone.Invoke(() =>
        {
            Entry("UsernameEntry").Text = userName;
            Entry("PasswordEntry").Text = password;
            Find<Button>(page, "LoginBtn").SendClicked();

            Entry Entry(string id) => Find<Entry>(page, id);
        });

        /// <summary>
        /// Single throws when there is no match or more than one, so each AutomationId looked for
        /// must be unique in the page's tree.
        /// </summary>
        private static T Find<T>(Page page, string automationId) where T : Element =>
            Phone.Invoke(() => Descendants(page).OfType<T>().Single(e => e.AutomationId == automationId));

        /// <summary>
        /// Walks the logical tree depth first, starting element included.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Element> Descendants(Element element) =>
            new[] { element }.Concat(((IElementController)element).LogicalChildren.SelectMany(Descendants));

        [Fact]
        public void SigningInOpensTheMainPageWithTheMembersName()
        {
            var (page, _) = Open();
            SignIn(page, "ben.ortiz@example.com", "Summer-2026");
            PhoneFixture.UntilSignedIn();
            PhoneFixture.Until(() => _phone.Text.Contains("Welcome, Ben"), "the member's name");
        }

        [Fact]
        public void AWrongPasswordAlertsAndEmptyFieldsShowTheirErrors()
        {
            var (page, viewModel) = Open();
            // Empty fields show the user name error. With a user name but no password, the
            // password error shows and the eye is hidden.
            SignIn(page, "", "");
            Assert.True(Phone.Invoke(() => viewModel.UserNameEntryErrorVisibility));
            SignIn(page, "ann.lee@example.com", "");
            Assert.True(Phone.Invoke(() => viewModel.UserPasswordEntryErrorVisibility && !viewModel.UserPasswordEyeVisibility));

            SignIn(page, "ann.lee@example.com", "Spring-2026");
            // A wrong password raises the sign-in alert and leaves the login page at the root of
            // the navigation stack.
            PhoneFixture.Answer("Sign In Error", "OK");
            Assert.IsType<LoginPage>(Phone.Invoke(() => Application.Current.MainPage.Navigation.NavigationStack[0]));
        }

        [Fact]
        public void AServerFailureAlertsThatTheServerCouldNotBeReached()
        {
            var (page, _) = Open();
            // With the server stopped, the alert says the server could not be reached.
            _phone.Stop();
            SignIn(page, "ann.lee@example.com", "Winter-2026");
            Assert.Contains("problem connecting to the server", PhoneFixture.Answer("We're sorry...", "OK").Message);
        }

        [Fact]
        public void RememberMeFillsInTheUserNameNextTime()
        {
            var (page, viewModel) = Open();
            // The remember-me choice persists between tests, so it is switched on only when the
            // checkbox image shows it off. After sign-in, opening the page again fills in the user
            // name.
            if (!Phone.Invoke(() => viewModel.ImageResource == AppConstants.Checkbox_Checked))
            {
                Phone.Invoke(() => viewModel.RememberMyUserNameCommand.Execute(null));
            }
            SignIn(page, "ann.lee@example.com", "Winter-2026");
            PhoneFixture.UntilSignedIn();

            Assert.Equal("ann.lee@example.com", Open().ViewModel.Username);
        }

        [Fact]
        public void TheEyeShowsAndHidesThePassword()
        {
            var (page, viewModel) = Open();
            var entry = Find<Entry>(page, "PasswordEntry");
            // The password starts hidden, and the eye command reveals it.
            Assert.True(Phone.Invoke(() => entry.IsPassword));
            Phone.Invoke(() => viewModel.ShowOrHidePasswordCommand.Execute(null));
            Assert.False(Phone.Invoke(() => entry.IsPassword));
        }

        [Fact]
        public void AnOlderVersionOffersTheUpdateAndADeprecatedOneKeepsSignInDisabled()
        {
            // A newer latest version gives an optional prompt that leaves sign-in enabled. When
            // the installed version is also below the oldest supported one, the prompt sends the
            // user to the store and sign-in stays disabled.
            _phone.UseData(data => data["latestVersion"] = "999.0.0");
            var (page, _) = Open();
            PhoneFixture.Answer("Update Available", "Not now");
            Assert.True(Phone.Invoke(() => Find<Button>(page, "LoginBtn").IsEnabled));

            _phone.UseData(data => { data["latestVersion"] = "999.0.0"; data["oldestSupportedVersion"] = "998.0.0"; });
            Phone.Invoke(() => ApplicationPropertiesUtils.WriteProperty(AppConstants.IsTouchId, true));
            (page, _) = Open();
            PhoneFixture.Answer("New Version Available", "Update the app");
            PhoneFixture.Until(() => PhoneFixture.LastShown.StartsWith("[browser] market://"), "the store");
            Assert.False(Phone.Invoke(() => Find<Button>(page, "LoginBtn").IsEnabled));
            // Even with IsTouchId set, the fingerprint button opens no prompt while the version is
            // unsupported. The property is written back to false because it persists.
            _phone.Tap("Sign in with Fingerprint ID");
            Assert.DoesNotContain(Phone.Invoke(() => Phone.Dialogs), d => d.Message.StartsWith("[fingerprint]"));
            Phone.Invoke(() => ApplicationPropertiesUtils.WriteProperty(AppConstants.IsTouchId, false));
        }

        [Fact]
        public void TheRootWarningShowsWhereTheCheckSaysRooted()
        {
            PhoneFixture.Clear();
            _phone.Show(() => new LoginPage());
            // Waits for a dialog only when the process is privileged, and the warning must appear
            // then and only then.
            PhoneFixture.Until(() => Phone.Dialogs.Any() || !Environment.IsPrivilegedProcess, "the root warning");
            Assert.Equal(Environment.IsPrivilegedProcess, Phone.Dialogs.Any(d => d.Title == "Warning"));
        }
    }
}
