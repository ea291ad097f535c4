// Stand-in for Plugin.Fingerprint: the stand-in phone has a fingerprint sensor with a finger
// enrolled; a prompt asks the user on the screen to touch the sensor or cancel.
using System.Threading;
using System.Threading.Tasks;
using Plugin.Fingerprint.Abstractions;
using Xamarin.Essentials;

namespace Plugin.Fingerprint
{
    public static class CrossFingerprint
    {
        public static IFingerprint Current { get; set; } = new ScreenFingerprint();

        private class ScreenFingerprint : IFingerprint
        {
            /// <summary>
            /// Always true here, whatever the argument, while the plugin checks the device for a
            /// sensor and enrolled fingerprints.
            /// </summary>
            public Task<bool> IsAvailableAsync(bool allowAlternativeAuthentication = false) => Task.FromResult(true);

            public Task<AuthenticationType> GetAuthenticationTypeAsync() => Task.FromResult(AuthenticationType.Fingerprint);

            public async Task<FingerprintAuthenticationResult> AuthenticateAsync(AuthenticationRequestConfiguration config, CancellationToken cancellationToken = default)
            {
                // The cancellation token is ignored and a no gives Canceled, so Failed and the
                // plugin's other statuses never come back.
                var touched = await DeviceScreen.Ask($"[fingerprint] {config.Title}: {config.Reason} Touch the sensor?");
                return new FingerprintAuthenticationResult
                {
                    Status = touched ? FingerprintAuthenticationResultStatus.Succeeded : FingerprintAuthenticationResultStatus.Canceled
                };
            }
        }
    }
}

namespace Plugin.Fingerprint.Abstractions
{
    public interface IFingerprint
    {
        Task<bool> IsAvailableAsync(bool allowAlternativeAuthentication = false);

        Task<AuthenticationType> GetAuthenticationTypeAsync();

        Task<FingerprintAuthenticationResult> AuthenticateAsync(AuthenticationRequestConfiguration config, CancellationToken cancellationToken = default);
    }

    public enum AuthenticationType { None, Fingerprint, Face }

    public enum FingerprintAuthenticationResultStatus { Unknown, Succeeded, FallbackRequested, Failed, Canceled, TooManyAttempts, UnknownError, NotAvailable, Denied }

    public class AuthenticationRequestConfiguration
    {
        public AuthenticationRequestConfiguration(string title, string reason)
        {
            Title = title;
            Reason = reason;
        }

        public string Title { get; }

        public string Reason { get; }
    }

    public class FingerprintAuthenticationResult
    {
        public bool Authenticated => Status == FingerprintAuthenticationResultStatus.Succeeded;

        public FingerprintAuthenticationResultStatus Status { get; set; }

        public string ErrorMessage { get; set; }
    }
}
