using System.Threading.Tasks;
using Xamarin.Essentials;

namespace JaldeTor.Helpers
{
    /// <summary>
    /// Keeps each member's sign-in in secure storage, under the user name, for biometric sign-in.
    /// </summary>
    public class AccountManagerUtils
    {
        private const string AccountKey = "Account.";

        public Task SaveAccount(string userName, string userPassword) =>
            SecureStorage.SetAsync(AccountKey + userName, userPassword);

        public async Task<Account> GetAccount(string userName) =>
            new Account { UserName = userName, UserPassword = await SecureStorage.GetAsync(AccountKey + userName) };

        public class Account
        {
            public string UserName { get; set; }

            public string UserPassword { get; set; }
        }
    }
}
