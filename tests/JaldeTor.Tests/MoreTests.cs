/*
 * Covers the More tab and the login menu, the profile, contact, find care and about pages, sign
 * out, the session timeout and fingerprint sign-in. Tests tap rendered labels, answer dialogs and
 * poll PhoneFixture.Until for a page reaching the top, a dialer or browser line in LastShown, or a
 * change in IdentityStorage's token. Browse is the shared path for outside links: tap the row,
 * confirm the leaving prompt, then wait for the browser line. The constructor clears the fixture,
 * and Dispose resets the server data through UseData because the session test changes the token
 * lifetime.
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
    /// <summary>The More tab and login menu, profile, contact, find care, sign out, the session rules and biometric sign-in.</summary>
    [Collection("phone")]
    public class MoreTests : IDisposable
    {
        private readonly PhoneFixture _phone;

        public MoreTests(PhoneFixture phone)
        {
            _phone = phone;
            PhoneFixture.Clear();
        }

        public void Dispose() => _phone.UseData(data => { });

        /// <summary>
        /// Waits for the exact link, so a changed query string makes the wait fail.
        /// </summary>
        private void Browse(string row, string url)
        {
            _phone.Tap(row);
            PhoneFixture.Answer("You are being directed to solrolix.example", "Continue");
            PhoneFixture.Until(() => PhoneFixture.LastShown == "[browser] " + url, url);
        }

        [Fact]
        public void TheMoreTabOpensEachOfItsPages()
        {
            PhoneFixture.SignIn("ann.lee@example.com", "Winter-2026");
            // The More tab is shown again before each tap because the previous tap left another
            // page on top.
            _phone.Show(() => new MoreTabPage());
            _phone.Tap("My profile");
            PhoneFixture.Until(() => PhoneFixture.Top is ProfilePage, "the profile");
            _phone.Show(() => new MoreTabPage());
            _phone.Tap("Contact us");
            PhoneFixture.Until(() => PhoneFixture.Top is ContactUsPage, "contact us");
            _phone.Show(() => new MoreTabPage());
            _phone.Tap("About SOLROLIX");
            PhoneFixture.Until(() => PhoneFixture.Top is LearnAboutSolrolixPage, "about");
            _phone.Show(() => new MoreTabPage());
            _phone.Tap("Terms of Use");
            // Closing the prompt must not open the browser, and the privacy row then opens the
            // authenticated link.
            PhoneFixture.Answer("You are being directed to solrolix.example", "Close");
            Assert.NotEqual("[browser] https://www.healthplan.example/legal/terms-of-use", PhoneFixture.LastShown);
            Browse("Privacy policy", "https://www.healthplan.example/legal/privacy-policy?utm_source=mobileapp&utm_medium=authenticated");
        }

        [Fact]
        public void TheProfileShowsTheMemberSavesTheBiometricChoiceAndCloses()
        {
            PhoneFixture.SignIn("ann.lee@example.com", "Winter-2026");
            _phone.Show(() => new MoreTabPage());
            _phone.Tap("My profile");
            _phone.See("Ann Lee");
            var text = _phone.Text;
            Assert.Contains("PO Box 100, Springfield, VA, 22150", text);
            Assert.Contains("(555) 201-7788", text);
            Assert.Contains("Sam", text);
            Assert.Contains("JaldeTor v", text);
            // The help icon shows the profile message. The switch flips the stored IsTouchId
            // value, which is read before and after the tap.
            _phone.Tap("[image question_circle.png]");
            Assert.Contains(AppConstants.ProfileInfoMessage, _phone.Text);
            var toggled = Phone.Invoke(() => ApplicationPropertiesUtils.ReadProperty<bool>(AppConstants.IsTouchId));
            _phone.Tap("[switch");
            Assert.Equal(!toggled, Phone.Invoke(() => ApplicationPropertiesUtils.ReadProperty<bool>(AppConstants.IsTouchId)));
            _phone.Tap("[image close_modal.png]");
            PhoneFixture.Until(() => PhoneFixture.Top == null, "the profile to close");

            // With no member data the profile shows the missing-data message, matched here on its
            // first 40 characters.
            PhoneFixture.SignIn("cara.diaz@example.com", "Autumn-2026");
            App.DashboardRs = new Models.DashboardRs();
            _phone.Show(() => new ProfilePage());
            _phone.See(LocaleConstants.DataMissingMessage.Substring(0, 40));
        }

        [Fact]
        public void ContactUsDialsBothNumbersAndEmailUsOpensTheContactPage()
        {
            // The page is shown without signing in. The first CALL US line dials the main number
            // and the last one dials the TTY number.
            _phone.Show(() => new ContactUsPage());
            _phone.Tap("CALL US");
            PhoneFixture.Until(() => PhoneFixture.LastShown == "[dialer] calling (800) 555-0100 (My SOLROLIX Customer Support)", "the dialer");
            var tty = _phone.Screen.Render().Where(l => l.Contains("CALL US")).Last().Trim().Split('.')[0];
            Assert.Null(_phone.Screen.Execute("tap " + tty));
            PhoneFixture.Until(() => PhoneFixture.LastShown == "[dialer] calling (800)555-0199 (My SOLROLIX Customer Support (TTY))", "the TTY dialer");
            // With IsLoggedIn false, the email link carries the unauthenticated query values.
            Phone.Invoke(() => ApplicationPropertiesUtils.WriteProperty(AppConstants.IsLoggedIn, false));
            Browse("EMAIL US", "https://www.healthplan.example/why-us/customer-care/contact-us?utm_source=mobileapp&utm_medium=unauthenticated");
        }

        [Fact]
        public void FindCareAndTheAboutSlidesOpenTheirPages()
        {
            PhoneFixture.SignIn("ann.lee@example.com", "Winter-2026");
            _phone.Show(() => new FindCareShellPage());
            Browse("SEARCH FOR CARE", "https://www.healthplan.example/find-care/");
            _phone.Show(() => new LearnAboutSolrolixPage());
            // The about page has exactly three LEARN MORE buttons.
            Assert.Equal(3, _phone.Screen.Render().Count(l => l.EndsWith("[button] LEARN MORE")));
            Assert.Contains("MEDICAL PLANS", _phone.Text);
        }

        [Fact]
        public void TheLoginMenuOpensContactAboutTermsAndPrivacyAndCollapses()
        {
            _phone.Show(() => new SlideNavigationViewPage());
            _phone.Tap("Contact us");
            PhoneFixture.Until(() => PhoneFixture.Top is ContactUsPage, "contact us");
            _phone.Show(() => new SlideNavigationViewPage());
            _phone.Tap("About SOLROLIX");
            PhoneFixture.Until(() => PhoneFixture.Top is LearnAboutSolrolixPage, "about");
            _phone.Show(() => new SlideNavigationViewPage());
            Browse("Terms of Use", "https://www.memberplan.example/legal/terms-of-use");
            Browse("Privacy policy", "https://www.memberplan.example/legal/privacy-policy?utm_source=mobileapp&utm_medium=unauthenticated");

            // The menu is pushed modally, and tapping the collapse icon must pop it so nothing is
            // left on top.
            Phone.Invoke(() => Application.Current.MainPage.Navigation.PushModalAsync(new NavigationPage(new SlideNavigationViewPage())));
            _phone.Tap("[image menuCollapse.png]");
            PhoneFixture.Until(() => PhoneFixture.Top == null, "the menu to close");
        }

        [Fact]
        public void SignOutRevokesTheTokensReturnsToLoginAndShowsTheSurvey()
        {
            PhoneFixture.SignIn("ann.lee@example.com", "Winter-2026");
            _phone.Show(() => new MainPage());
            _phone.Tap("SIGN OUT");
            // Cancel closes the confirmation without signing out. Confirming returns to the login
            // page, shows the sign-out message, opens the survey and removes the access token.
            _phone.Tap("CANCEL");
            PhoneFixture.Until(() => PhoneFixture.Top == null, "the popup to close");
            _phone.Tap("SIGN OUT");
            _phone.Tap("[button] SIGN OUT");
            PhoneFixture.Until(() => Application.Current.MainPage.Navigation.NavigationStack[0] is LoginPage, "the login page");
            _phone.See("You have successfully signed out.");
            PhoneFixture.AnswerRootWarning();
            PhoneFixture.Until(() => Phone.Shown.Contains("[survey] https://feedback.healthplan.example/jfe/form/SV_signout?Q_CHL=si_appsdk"), "the survey");
            PhoneFixture.Until(() => IdentityStorage.GetAccessTokenAsync().Result == null, "the tokens to go");
        }

        /// <summary>
        /// Signs in through the rendered login page rather than the view model, typing into the
        /// entries found by their placeholders.
        /// </summary>
        private LoginPage SignInOnTheLoginPage()
        {
            var page = _phone.Show(() => new LoginPage());
            PhoneFixture.AnswerRootWarning();
            _phone.Type("[entry Enter email address]", "ann.lee@example.com");
            _phone.Type("[entry Enter password]", "Winter-2026");
            _phone.Tap("SIGN IN");
            return page;
        }

        [Fact]
        public void AnIdleSessionTimesOutAndATokenNearItsExpiryIsRefreshed()
        {
            // With a 100-second token, a direct call to the timeout handler replaces the token
            // instead of ending the session. ResetSessionTimeout is then called before the next
            // sign-in.
            _phone.UseData(data => data["tokenLifetimeSeconds"] = 100);
            SignInOnTheLoginPage();
            PhoneFixture.UntilSignedIn();
            var token = IdentityStorage.GetAccessTokenAsync().Result;
            App.SessionTimeout(null, null);
            PhoneFixture.Until(() => IdentityStorage.GetAccessTokenAsync().Result != token, "a new token");
            App.ResetSessionTimeout();

            // With a 1-second token and a 1500 ms sleep the token has expired, so the same handler
            // ends the session and returns to the login page with the timed-out message.
            _phone.UseData(data => data["tokenLifetimeSeconds"] = 1);
            SignInOnTheLoginPage();
            PhoneFixture.UntilSignedIn();
            System.Threading.Thread.Sleep(1500);
            App.SessionTimeout(null, null);
            PhoneFixture.Until(() => Application.Current.MainPage.Navigation.NavigationStack[0] is LoginPage, "the login page");
            _phone.See("Your session has timed out.");
        }

        [Fact]
        public void BiometricSignInIsOfferedOnceAndSignsInWithTheSavedAccount()
        {
            // Both properties are written before the password sign-in, after which the fingerprint
            // offer appears.
            Phone.Invoke(() =>
            {
                ApplicationPropertiesUtils.WriteProperty(AppConstants.ShowTouchIdAlert, false);
                ApplicationPropertiesUtils.WriteProperty(AppConstants.RememberMyUserName, true);
            });
            SignInOnTheLoginPage();
            PhoneFixture.Answer("Sign in with Fingerprint ID", "OK, thanks!");
            PhoneFixture.UntilSignedIn();

            _phone.Show(() => new LoginPage());
            PhoneFixture.AnswerRootWarning();
            // The next login page offers fingerprint sign-in and prompts for it, and answering no
            // falls back to the password form.
            _phone.See("Sign in with Fingerprint ID");
            PhoneFixture.Until(() => Phone.Dialogs.Any(d => d.Message.StartsWith("[fingerprint]")), "the fingerprint prompt");
            Phone.Answer("no");
            PhoneFixture.Until(() => !_phone.Text.Contains("Sign in with Fingerprint ID"), "the password sign-in");

            // With IsTouchId on, a yes signs in with the saved account and the dashboard greets
            // that member.
            Phone.Invoke(() => ApplicationPropertiesUtils.WriteProperty(AppConstants.IsTouchId, true));
            _phone.Show(() => new LoginPage());
            PhoneFixture.AnswerRootWarning();
            PhoneFixture.Until(() => Phone.Dialogs.Any(d => d.Message.StartsWith("[fingerprint]")), "the fingerprint prompt");
            Phone.Answer("yes");
            PhoneFixture.UntilSignedIn();
            _phone.See("Welcome, Ann");
        }
    }
}
