/*
 * Stores the credentials as one JSON string and each token as plain text under its own
 * secure-storage key; each getter returns what was last set under its key.
 */
using System.Threading.Tasks;
using JaldeTor.Models;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace JaldeTor.Helpers
{
    /// <summary>
    /// Keeps the signed-in user's credentials and tokens in secure storage. RemoveTokens leaves
    /// the credentials, which App.RefreshToken signs in with again.
    /// </summary>
    public static class IdentityStorage
    {
        private const string UserCredentialsKey = "Identity.UserCredentials";
        private const string AccessTokenKey = "Identity.AccessToken";
        private const string IdTokenKey = "Identity.IdToken";

        /// <summary>
        /// The whole object is serialized, so every field of UserCredentials is kept together under
        /// one key.
        /// </summary>
        public static Task SetUserCredentialsAsync(UserCredentials userCredentials) =>
            SecureStorage.SetAsync(UserCredentialsKey, JsonConvert.SerializeObject(userCredentials));

        public static async Task<UserCredentials> GetUserCredentialsAsync()
        {
            var json = await SecureStorage.GetAsync(UserCredentialsKey);
            // A missing or empty entry yields null instead of a deserialization attempt.
            return string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject<UserCredentials>(json);
        }

        public static Task SetAccessTokenAsync(string accessToken) => SecureStorage.SetAsync(AccessTokenKey, accessToken);

        public static Task<string> GetAccessTokenAsync() => SecureStorage.GetAsync(AccessTokenKey);

        public static Task SetIdTokenAsync(string idToken) => SecureStorage.SetAsync(IdTokenKey, idToken);

        public static Task<string> GetIdTokenAsync() => SecureStorage.GetAsync(IdTokenKey);

        public static void RemoveTokens()
        {
            // Removal is synchronous and ignores whether each key was present.
            SecureStorage.Remove(AccessTokenKey);
            SecureStorage.Remove(IdTokenKey);
        }
    }
}
