/*
 * Sets up app-wide HTTP clients and a timer-driven login session. The constructor creates two
 * named HttpClients in a static dictionary. One is for the identity provider. The other is for the
 * API, which has fixed default headers and a custom certificate check. A login page becomes the
 * root page. SetToken records the token lifetime and starts a repeating one-minute timer. On each
 * tick, SessionTimeout either logs out and returns to the login page once the session expiry has
 * passed, or logs in again with stored credentials when the token is within two minutes of
 * expiring. ExtendSession pushes the session expiry forward by the token lifetime.
 */
using JaldeTor.Helpers;
using JaldeTor.Interfaces;
using JaldeTor.Models;
using JaldeTor.Security;
using JaldeTor.Services;
using JaldeTor.Views;
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Threading.Tasks;
using System.Timers;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Syncfusion.Licensing;
using Xamarin.Forms;

namespace JaldeTor
{
    public partial class App : Application
    {
        public static int SelectedPage = 0;

        public static DashboardRs DashboardRs { get; set; }
        public static string UserName { get; set; }

        /// <summary>
        /// Filled by TryAdd in the constructor under the two name constants. The properties below
        /// index into it, so they throw KeyNotFoundException if read before an App has been
        /// constructed.
        /// </summary>
        private static readonly ConcurrentDictionary<string, HttpClient> _httpClients
            = new ConcurrentDictionary<string, HttpClient>();
        public static HttpClient IdentityClient => _httpClients[IdentityClientName];
        public static HttpClient SolrolixApiClient => _httpClients[SolrolixApiClientName];

        private static DateTime _tokenExpiration;
        /// <summary>
        /// Only ExtendSession assigns this. Until then it holds default(DateTime), so the first
        /// timer tick treats the session as expired.
        /// </summary>
        private static DateTime _sessionExpiration;
        /// <summary>
        /// Token lifetime in seconds, set by SetToken. Both the token expiry and every later
        /// session extension are measured from it.
        /// </summary>
        private static int _expirationInterval;
        private static Timer _timeoutMinder;
        private static IdentityOptions _identityOptions;

        private readonly ILogging _logger = new Logging();

        private const string IdentityClientName = "IdentityClient";
        private const string SolrolixApiClientName = "SolrolixApiClient";
        public static IdentityOptions IdentityOptions => _identityOptions;


        public static string Token { get; set; }

        public static bool CertPinningWarningHasShown { get; set; }

        /// <summary>
        /// Current session identity.
        /// </summary>
        public static Guid SessionId { get; private set; }

        public App()
        {
            SessionId = Guid.NewGuid();
            SyncfusionLicenseProvider.RegisterLicense("YOUR_SYNCFUSION_LICENSE_KEY");
            InitializeComponent();

            // AutoReset keeps Elapsed firing until Stop is called. The timer does not run until
            // SetToken sets its Interval and starts it.
            _timeoutMinder = new Timer { AutoReset = true };
            _timeoutMinder.Elapsed += SessionTimeout;

            // With AllowAutoRedirect off, redirect responses from the identity provider reach the
            // caller instead of being followed.
            HttpClientHandler identityClientHandler = new HttpClientHandler
            {
                AllowAutoRedirect = false,
                AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate
            };

            _httpClients.TryAdd(IdentityClientName, new HttpClient(identityClientHandler));

            _identityOptions = new IdentityOptions()
            {
                IdpDomain = Environment.GetEnvironmentVariable("JALDETOR_IDP_DOMAIN") ?? "idp.example",
                CacheControl = "no-cache",
                ApplicationJson = "application/json",
                IdpMetadata = ".well-known/oauth-authorization-server",
                AuthServerId = "YOUR_AUTH_SERVER_ID",
                ClientId = "YOUR_CLIENT_ID",
                RedirectUri = "com.example.memberapp:/callback"
            };

            // Every server certificate on API connections goes through
            // SslValidator.OnValidateCertificate.
            var solrolixClientHandler = new HttpClientHandler { ServerCertificateCustomValidationCallback = SslValidator.OnValidateCertificate };

            var apiBaseAddress = new Uri(Environment.GetEnvironmentVariable("JALDETOR_API_BASE") ?? "https://api.example/");
            var solrolixClient = new HttpClient(solrolixClientHandler)
            {
                BaseAddress = apiBaseAddress
            };
            solrolixClient.DefaultRequestHeaders.Clear();
            solrolixClient.DefaultRequestHeaders.Add("Host", apiBaseAddress.Authority);
            solrolixClient.DefaultRequestHeaders.Add("Ocp-Apim-Subscription-Key", "YOUR_API_SUBSCRIPTION_KEY");
            solrolixClient.DefaultRequestHeaders.Add("Ocp-Apim-Trace", "false");
            solrolixClient.DefaultRequestHeaders.Add("Cache-Control", "no-cache");
            solrolixClient.DefaultRequestHeaders.Add("Accept", "application/json");

            _httpClients.TryAdd(SolrolixApiClientName, solrolixClient);

            var navigationPage = new NavigationPage(new LoginPage())
            {
                BarBackgroundColor = Color.White, BarTextColor = Color.FromHex("#500778")
            };

            // This assignment replaces the earlier timer. It is the instance that SetToken,
            // SessionTimeout and ResetSessionTimeout later use.
            _timeoutMinder = new Timer { AutoReset = true };
            _timeoutMinder.Elapsed += SessionTimeout;

            MainPage = navigationPage;
        }

        protected override void OnStart()
        {
            // Starts Analytics and Crashes. The Analytics.TrackEvent calls further down send
            // events through this registration.
            AppCenter.Start("ios=YOUR_IOS_APP_SECRET;" +
                "android=YOUR_ANDROID_APP_SECRET",
                typeof(Analytics), typeof(Crashes));
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }

        /// <summary>
        /// Sends a notification of the application's tokens have been updated.
        /// </summary>
        public static event EventHandler TokensReset;

        /// <summary>
        /// Set the app-level token expiration
        /// </summary>
        /// <param name="expiresIn">expiration interval in seconds</param>
        public static void SetToken(int expiresIn)
        {
            _expirationInterval = expiresIn;

            // For example, an expiresIn of 3600 at 10:00 gives a token expiry of 11:00.
            _tokenExpiration = DateTime.Now.AddSeconds(_expirationInterval);
            // The timer is stopped before Interval changes so that Start below begins a fresh
            // one-minute cycle.
            if (_timeoutMinder.Enabled)
            {
                _timeoutMinder.Stop();
            }

            // One minute is 60000 ms. The tick rate is fixed and does not depend on the token
            // lifetime.
            _timeoutMinder.Interval = new TimeSpan(0, 0, 1, 0).TotalMilliseconds; // TimeSpan // minute intervals
            _timeoutMinder.Start();

            // Raised with a null sender, after the timer is running again.
            TokensReset?.Invoke(null, EventArgs.Empty); // Notify subscribers to reinitialize based on login state
        }

        public static async Task RefreshToken()
        {
            // Task.Run moves the credential read and the network login off the calling thread.
            await Task.Run(async () =>
            {
                var correlationId = Guid.NewGuid();
                ILogging logger = new Logging();
                IIdentityService identityService = new OktaIdentityService(IdentityClient, IdentityOptions, logger, SessionId);

                // A new token is obtained by a full login with the stored credentials.
                var userCredentials = await IdentityStorage.GetUserCredentialsAsync();

                var result = await identityService.LoginAsync(userCredentials, correlationId);
                if (result.Payload.AuthSuccess)
                {
                    // Marshalled to the main thread because SetToken restarts the timer and raises
                    // TokensReset. It leaves _sessionExpiration untouched.
                    Device.BeginInvokeOnMainThread(() => { SetToken(result.Payload.ExpiresIn); });
                }
                else
                {
                    LoggingEventArgs loggingArgs = new LoggingEventArgs
                    {
                        SessionId = SessionId,
                        CorrelationId = correlationId,
                        Message = result.ResponseMessage,
                        Method = MethodBase.GetCurrentMethod().Name
                    };

                    // On failure the token expiry stays unchanged. The next tick inside the
                    // two-minute window will try again.
                    logger.LogError(loggingArgs);
                }
            });
        }

        public static void SessionTimeout(object sender, ElapsedEventArgs e)
        {
            //Session has expired, reset the app to the initial state
            if ((DateTime.Now - _sessionExpiration).TotalMinutes >= 0)
            {
                // Logs out and stops the timer before the navigation below runs.
                ResetSessionTimeout();

                //This needs to run on the UI thread
                Device.BeginInvokeOnMainThread(async () =>
                {
                    //Need to pop all modal pages before returning on the main page
                    //Because it might be an email verification that is just now completed
                    INavigation pageNavigation = Application.Current.MainPage.Navigation;
                    // Open modal pages are popped one by one first, without animation.
                    if (pageNavigation.ModalStack != null && pageNavigation.ModalStack.Count > 0)
                    {
                        while (pageNavigation.ModalStack.Count > 0)
                        {
                            await pageNavigation.PopModalAsync(false);
                        }

                        // Inserting the login page beneath the current root and then popping to
                        // root leaves the login page as the only page on the stack.
                        pageNavigation.InsertPageBefore(new LoginPage("Your session has timed out."), pageNavigation.NavigationStack[0]);
                        await pageNavigation.PopToRootAsync();
                    }
                    else
                    {
                        pageNavigation.InsertPageBefore(new LoginPage("Your session has timed out."),
                            pageNavigation.NavigationStack[0]);
                        await pageNavigation.PopToRootAsync();
                    }
                });
            }
            else if ((_tokenExpiration - DateTime.Now).TotalMinutes <= 2)//Within 2 minutes of the Idp token expiration
            {
                // Not awaited, so the timer thread returns at once and later ticks keep running
                // while the login is in progress.
                RefreshToken().ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Extends the app-level session timeout
        /// </summary>
        public static void ExtendSession()
        {
            // Reuses the last token lifetime. If SetToken has not run yet, the interval is zero
            // and the session expiry becomes the current time.
            _sessionExpiration = DateTime.Now.AddSeconds(_expirationInterval);

            Analytics.TrackEvent("SessionExtended");

        }

        /// <summary>
        /// You've timed out
        /// </summary>
        public static async void ResetSessionTimeout()
        {
            // The method is async void, so SessionTimeout continues without waiting for the logout
            // to finish.
            await Task.Run(async () =>
            {
                IIdentityService identityService = new OktaIdentityService(
                    IdentityClient,
                    IdentityOptions,
                    new Logging(),
                    SessionId);
                await identityService.LogoutAsync(Guid.NewGuid());
            });
            // The timer stops only after the logout call returns. Calling SetToken is what starts
            // it again.
            _timeoutMinder.Stop();

            Analytics.TrackEvent("SessionTimeout");
        }
    }
}
