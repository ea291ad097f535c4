/*
 * Drives the ID card pages: a tab per kind of plan, the medical and dental card details, the list
 * of card images and its full-screen view, and sharing by email, fax or saving to photos. Tests
 * show a page through the fixture, tap or type against rendered labels and answer dialogs with
 * PhoneFixture.Answer. They poll with PhoneFixture.Until for anything that arrives later, such as
 * a modal page or a dialer or browser line in LastShown. What a share sent is read back from the
 * fixture's shares file through Shares. The constructor resets the fixture and the selected tab
 * before each test.
 */
using System.IO;
using System.Linq;
using JaldeTor.Console;
using JaldeTor.Helpers;
using JaldeTor.Views;
using StandInPhone;
using Xamarin.Forms;
using Xunit;

namespace JaldeTor.Tests
{
    /// <summary>ID cards: the cards, their images, and sharing them, against the stand-in member API.</summary>
    [Collection("phone")]
    public class IdCardTests
    {
        private readonly PhoneFixture _phone;

        public IdCardTests(PhoneFixture phone)
        {
            _phone = phone;
            PhoneFixture.Clear();
            App.SelectedPage = 0;
        }

        /// <summary>
        /// Returns an empty string when nothing has been shared yet, so a Contains check fails as
        /// an assertion instead of throwing a missing-file exception.
        /// </summary>
        private string Shares => File.Exists(_phone.SharesFile) ? File.ReadAllText(_phone.SharesFile) : "";

        [Fact]
        public void TheIdCardsTabHasATabPerKindOfPlan()
        {
            PhoneFixture.SignIn("ann.lee@example.com", "Winter-2026");
            // The tab list follows the member's plans: two kinds for the first member, only
            // MEDICAL for the second.
            Assert.Equal(new[] { "MEDICAL", "DENTAL" }, Phone.Invoke(() => new IdCardsListPage().Children.Select(c => c.Title).ToArray()));
            PhoneFixture.SignIn("ben.ortiz@example.com", "Summer-2026");
            Assert.Equal(new[] { "MEDICAL" }, Phone.Invoke(() => new IdCardsListPage().Children.Select(c => c.Title).ToArray()));
        }

        [Fact]
        public void TheMedicalCardShowsItsDetailsAndDialsAContact()
        {
            PhoneFixture.SignIn("ann.lee@example.com", "Winter-2026");
            _phone.Show(() => new MedicalIdCardPage());
            _phone.See("Member ID: M100200300");
            var text = _phone.Text;
            Assert.Contains("EDI 12345 / Claims Department / PO Box 200 / Springfield, VA 22150", text);
            Assert.Contains("This card does not guarantee coverage.", text);
            _phone.Tap("Helpful Contacts");
            _phone.Tap("(800) 555-0122");
            // The test polls LastShown until the dialer line for the tapped number appears. The
            // second argument names what is being waited for.
            PhoneFixture.Until(() => PhoneFixture.LastShown == "[dialer] calling (800) 555-0122", "the dialer");
        }

        [Fact]
        public void TheDentalCardsShowBothPlansOpenTheWebLinkAndDial()
        {
            PhoneFixture.SignIn("ann.lee@example.com", "Winter-2026");
            _phone.Show(() => new DentalCardPage());
            _phone.Tap("https://dental.example/fedvip");
            // A link that leaves the app raises a confirmation first, and answering Continue lets
            // the browser open.
            PhoneFixture.Answer("You are being directed to solrolix.example", "Continue");
            PhoneFixture.Until(() => PhoneFixture.LastShown == "[browser] https://dental.example/fedvip", "the browser");
            _phone.Tap("(800) 555-0144");
            PhoneFixture.Until(() => PhoneFixture.LastShown == "[dialer] calling (800) 555-0144", "the dialer");
            // The caret must render as an image, not as a tappable line labelled with its file
            // name.
            Assert.Contains("[image caret_down.png]", _phone.Text);
            Assert.DoesNotContain(". caret_down.png", _phone.Text);
        }

        [Fact]
        public void EachCardOpensItsImagesAndAnImageOpensFullScreen()
        {
            PhoneFixture.SignIn("ann.lee@example.com", "Winter-2026");
            _phone.Show(() => new DentalCardPage());
            // Each card's View button opens the image list modally for that card's plan, which the
            // PlanId of the list's view model shows.
            _phone.Tap("View CD Plus Dental Card");
            PhoneFixture.Until(() => Application.Current.MainPage.Navigation.ModalStack.LastOrDefault() is CardListPage, "the card images");
            Assert.Equal("DP", Phone.Invoke(() => ((ViewModels.CardListViewViewModel)Application.Current.MainPage.Navigation.ModalStack.Last().BindingContext).PlanId));

            _phone.Show(() => new MedicalIdCardPage());
            _phone.See("Member ID: M100200300");
            _phone.Tap("View/Share ID Card Image");
            PhoneFixture.Until(() => Application.Current.MainPage.Navigation.ModalStack.LastOrDefault() is CardListPage, "the card images");
            // Opening an image full screen locks the orientation to landscape. Closing it returns
            // to the list and locks portrait again.
            _phone.Tap("[image]");
            PhoneFixture.Until(() => Application.Current.MainPage.Navigation.ModalStack.LastOrDefault() is CardImagePage, "the full-screen card");
            Assert.Equal("[orientation] locked to Landscape", PhoneFixture.LastShown);
            _phone.Tap("[image close_modal.png]");
            PhoneFixture.Until(() => Application.Current.MainPage.Navigation.ModalStack.LastOrDefault() is CardListPage, "the card images again");
            Assert.Equal("[orientation] locked to Portrait", PhoneFixture.LastShown);
            // The list is still on the modal stack, so it is popped to leave none for the next
            // test.
            Phone.Invoke(() => Application.Current.MainPage.Navigation.PopModalAsync());
        }

        /// <summary>
        /// Opens the share action sheet for one plan's card images, checks that it offers exactly
        /// these four choices in this order, then picks the given choice.
        /// </summary>
        private void OpenShareMenu(string planId, string choice)
        {
            _phone.Show(() => new CardListPage(planId));
            _phone.See("[image]");
            _phone.Tap("[image share.png]");
            Assert.Equal(new[] { "Email ID cards", "Fax ID cards", "Save to Photos", "Cancel" }, PhoneFixture.Answer("Send ID cards to your health care provider", choice).Buttons);
        }

        [Fact]
        public void ShareByEmailChecksTheAddressSendsItAndRemembersIt()
        {
            PhoneFixture.SignIn("ann.lee@example.com", "Winter-2026");
            // App.UserName fills the email field in advance, which is why the field is found by
            // that address and then cleared.
            App.UserName = "ann.lee@example.com";
            OpenShareMenu("GF", "Email ID cards");
            _phone.Type("ann.lee@example.com", "");
            _phone.Tap("SEND EMAIL");
            // An empty address shows the error icon and a malformed one shows the validation
            // message.
            Assert.Contains("[image error_alert.png]", _phone.Text);
            _phone.Type("[entry Enter email address]", "not-an-email");
            _phone.Tap("SEND EMAIL");
            Assert.Contains("A valid email address is required.", _phone.Text);

            _phone.Type("[entry Enter email address]", "office@dentist.example");
            _phone.Tap("SEND EMAIL");
            // A valid address is sent, a success alert appears and the share page closes. The
            // address is then found in the shares file.
            PhoneFixture.Answer("Success!", "OK");
            PhoneFixture.Until(() => !Application.Current.MainPage.Navigation.ModalStack.Any(), "the share page to close");
            Assert.Contains("\"email\":\"office@dentist.example\"", Shares);

            OpenShareMenu("GF", "Email ID cards");
            // Reopening the email page shows the last address sent, already filled in.
            Assert.Contains("[entry Enter email address] office@dentist.example", _phone.Text);
            Phone.Invoke(() => Application.Current.MainPage.Navigation.PopModalAsync());
        }

        [Fact]
        public void ShareByFaxFormatsTheNumberAsTypedAndSendsIt()
        {
            PhoneFixture.SignIn("ann.lee@example.com", "Winter-2026");
            OpenShareMenu("FD", "Fax ID cards");
            // Six digits are refused. Ten digits are formatted as they are typed, so 5559876543
            // becomes (555) 987-6543, and that formatted text is what the share records.
            _phone.Type("[entry Enter fax number]", "555987");
            _phone.Tap("SEND FAX");
            Assert.Contains("A valid fax number is required.", _phone.Text);
            _phone.Type("[entry Enter fax number]", "5559876543");
            Assert.Contains("[entry Enter fax number] (555) 987-6543", _phone.Text);
            _phone.Tap("SEND FAX");
            PhoneFixture.Until(() => Phone.Dialogs.Any(d => d.Title == "Success!"), "the success alert");
            // The busy indicator is gone by the time the success alert is up.
            Assert.Null(Phone.Invoke(() => Phone.Busy));
            PhoneFixture.Answer("Success!", "OK");
            Assert.Contains("\"planId\":\"FD\",\"fax\":\"(555) 987-6543\"", Shares);
        }

        [Fact]
        public void SaveToPhotosAsksForStorageAndWritesBothImages()
        {
            PhoneFixture.SignIn("ann.lee@example.com", "Winter-2026");
            OpenShareMenu("GF", "Save to Photos");
            // Saving first asks for the StorageWrite permission. After a yes, a toast confirms the
            // save and the photo folder holds exactly the back and front images.
            PhoneFixture.Until(() => Phone.Dialogs.Any(d => d.Message.Contains("StorageWrite")), "the storage permission");
            Phone.Answer("yes");
            PhoneFixture.Until(() => PhoneFixture.LastShown == "[toast] " + LocaleConstants.YOUR_CARD_SUCCESSFULLY_ADDED_TO_PHOTOS, "the saved toast");
            Assert.Equal(new[] { "HealthCardBk.jpg", "HealthCardFt.jpg" }, Directory.GetFiles(Head.PhotoFolder).Select(Path.GetFileName).OrderBy(n => n));
        }

        [Fact]
        public void TheDentalCardListSharesTheCardWhoseShareIsTapped()
        {
            PhoneFixture.SignIn("ann.lee@example.com", "Winter-2026");
            _phone.Show(() => new DentalCardListPage());
            _phone.Tap("[image share.png]");
            PhoneFixture.Answer("Send ID cards to your health care provider", "Fax ID cards");
            // Tapping share in the dental card list and choosing fax puts the fax page on top.
            PhoneFixture.Until(() => PhoneFixture.Top is ShareViaFaxPage, "the fax page");
            Phone.Invoke(() => Application.Current.MainPage.Navigation.PopModalAsync());
        }

        [Fact]
        public void ACardTheServerRefusesShowsTheErrorAlert()
        {
            PhoneFixture.SignIn("ann.lee@example.com", "Winter-2026");
            // The server refuses the card images for this plan id, and the page answers with the
            // generic error alert.
            _phone.Show(() => new CardListPage("SF"));
            PhoneFixture.Answer("Something's not working right", "OK");
        }
    }
}
