using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using JaldeTor.Helpers;
using JaldeTor.Models;
using JaldeTor.Services;
using Xunit;

namespace JaldeTor.Tests
{
    /// <summary>The app's own identity and data services against the stand-in servers.</summary>
    [Collection("phone")]
    public class ServerTests
    {
        private readonly PhoneFixture _phone;

        public ServerTests(PhoneFixture phone)
        {
            _phone = phone;
        }

        private static OktaIdentityService Identity() =>
            new OktaIdentityService(App.IdentityClient, App.IdentityOptions, new Logging(), App.SessionId);

        private static AzureDataStore DataStore() => new AzureDataStore(App.SolrolixApiClient, new Logging());

        private static async Task SignIn(string userName, string password)
        {
            var result = await Identity().LoginAsync(new UserCredentials(userName, password), Guid.NewGuid());
            Assert.True(result.Payload.AuthSuccess, result.ResponseMessage);
        }

        [Fact]
        public async Task SignInSucceedsAndAWrongPasswordIsUnauthorized()
        {
            var ok = await Identity().LoginAsync(new UserCredentials("ann.lee@example.com", "Winter-2026"), Guid.NewGuid());
            Assert.True(ok.Payload.AuthSuccess, ok.ResponseMessage);
            Assert.False(string.IsNullOrEmpty(await IdentityStorage.GetAccessTokenAsync()));

            var wrong = await Identity().LoginAsync(new UserCredentials("ann.lee@example.com", "winter-2026"), Guid.NewGuid());
            Assert.False(wrong.Payload.AuthSuccess);
            Assert.Equal(DataStoreResponseCode.Unauthorized, wrong.ResponseCode);
        }

        [Fact]
        public async Task LogoutEndsTheToken()
        {
            await SignIn("ann.lee@example.com", "Winter-2026");
            var token = await IdentityStorage.GetAccessTokenAsync();
            Assert.Equal(DataStoreResponseCode.Ok, (await Identity().LogoutAsync(Guid.NewGuid())).ResponseCode);
            Assert.Null(await IdentityStorage.GetAccessTokenAsync());

            await IdentityStorage.SetAccessTokenAsync(token);
            Assert.Equal(DataStoreResponseCode.Unauthorized, (await DataStore().GetDashboard(Guid.NewGuid(), Guid.NewGuid())).ResponseCode);
        }

        [Theory]
        [InlineData("ann.lee@example.com", "Winter-2026", "Ann", 2)]
        [InlineData("ben.ortiz@example.com", "Summer-2026", "Ben", 0)]
        public async Task TheDashboardIsTheMembersOwn(string userName, string password, string firstName, int dentalPlans)
        {
            await SignIn(userName, password);
            var dashboard = await DataStore().GetDashboard(Guid.NewGuid(), Guid.NewGuid());
            Assert.Equal(DataStoreResponseCode.Ok, dashboard.ResponseCode);
            Assert.Equal(firstName, dashboard.Payload.MemberInformation.FirstName);
            Assert.Equal(dentalPlans, dashboard.Payload.DentalPlans.Length);
        }

        [Fact]
        public async Task CardsAndCardDetailsComeByPlan()
        {
            await SignIn("ann.lee@example.com", "Winter-2026");
            var card = await DataStore().GetIdCards("GF", Guid.NewGuid(), Guid.NewGuid());
            Assert.StartsWith("\u0089PNG", Encoding.Latin1.GetString(ImageUtilities.ToBytes(card.Payload.Front)));

            var medical = await DataStore().GetCardDetailMedical("GF", Guid.NewGuid(), Guid.NewGuid());
            Assert.Equal("M100200300", medical.Payload.FrontResponse.MedicalResponse.MemberId);
            var dental = await DataStore().GetCardDetailDental("DP", Guid.NewGuid(), Guid.NewGuid());
            Assert.Equal("(800) 555-0144", dental.Payload.BackResponse.DentalResponse.ContactInfo);

            Assert.Equal(DataStoreResponseCode.NotFound, (await DataStore().GetIdCards("SF", Guid.NewGuid(), Guid.NewGuid())).ResponseCode);
        }

        [Fact]
        public async Task AShareIsRecordedAndAPlanThatIsNotTheMembersIsRefused()
        {
            await SignIn("ann.lee@example.com", "Winter-2026");
            var shared = await DataStore().ShareCard("FD", "dentist@example.com", Guid.NewGuid(), Guid.NewGuid());
            Assert.True(shared.Payload);
            Assert.Contains("\"email\":\"dentist@example.com\"", File.ReadAllText(_phone.SharesFile));

            var refused = await DataStore().ShareCard("SF", "(555) 123-4567", Guid.NewGuid(), Guid.NewGuid());
            Assert.Equal(DataStoreResponseCode.BadRequest, refused.ResponseCode);
            Assert.DoesNotContain("SF", File.ReadAllText(_phone.SharesFile));
        }

        [Fact]
        public async Task ClaimsAClaimAndItsEob()
        {
            await SignIn("ann.lee@example.com", "Winter-2026");
            var claims = await DataStore().GetClaims(1, 50, Guid.NewGuid(), Guid.NewGuid());
            Assert.Equal(4, claims.Payload.Claims.Count);
            Assert.Equal(DateTime.Today.AddDays(-12), claims.Payload.Claims[0].DateOfService);

            var detail = await DataStore().GetClaimDetail("C-1001", Guid.NewGuid(), Guid.NewGuid());
            Assert.Equal("Ann Lee", detail.Payload.MemberFullName);
            var eob = await DataStore().DownloadPdf(new Uri(detail.Payload.EobLink), Guid.NewGuid(), Guid.NewGuid());
            Assert.Equal(DataStoreResponseCode.Ok, eob.ResponseCode);
            Assert.StartsWith("%PDF-", Encoding.ASCII.GetString(eob.Payload.ToArray()));
        }

        [Theory]
        [InlineData("1.0.0", false, true)]
        [InlineData("0.9.5", false, false)]
        [InlineData("0.8.0", true, false)]
        public async Task TheVersionCheckComparesTheInstalledVersion(string installed, bool deprecated, bool latest)
        {
            var version = await DataStore().GetCurrentAppVersion(installed, Guid.NewGuid(), Guid.NewGuid());
            Assert.Equal(DataStoreResponseCode.Ok, version.ResponseCode);
            Assert.Equal(deprecated, version.Payload.Deprecated);
            version.Payload.InstalledVersionNumber = installed;
            Assert.Equal(latest, version.Payload.IsUsingLatestVersion);
        }
    }
}
