using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using System.Threading;
using JaldeTor.Console;
using JaldeTor.Helpers;
using JaldeTor.Models;
using JaldeTor.Services;
using StandInPhone;
using Xamarin.Forms;
using Xunit;

namespace JaldeTor.Tests
{
    /// <summary>
    /// The app on the stand-in phone, as the head starts it, against the stand-in servers on
    /// 127.0.0.1, with its storage in a folder of its own.
    /// </summary>
    public class PhoneFixture : IDisposable
    {
        public static readonly string Root = FindRoot();
        private static readonly string ServerFolder = Path.Combine(Root, "stubs", "StandInServers");
        private readonly string _folder = Directory.CreateTempSubdirectory("jaldetor").FullName;
        private readonly int _port = FreePort();
        private Process _server;

        public PhoneFixture()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _folder);
            Environment.SetEnvironmentVariable("APPCENTER_LOG", Path.Combine(_folder, "appcenter.log"));
            Assert.True(Environment.GetEnvironmentVariable("SSL_CERT_FILE") == Path.Combine(ServerFolder, "localhost.crt"),
                "run the tests as the README says, with SSL_CERT_FILE naming the stand-in servers' certificate");
            Environment.SetEnvironmentVariable("JALDETOR_IDP_DOMAIN", $"127.0.0.1:{_port}");
            Environment.SetEnvironmentVariable("JALDETOR_API_BASE", $"https://127.0.0.1:{_port}/");
            Head.Start();
            UseData(data => { });
            App = Head.CreateApp();
        }

        public App App { get; }

        public string SharesFile => Path.Combine(_folder, "shares.log");

        public TextScreen Screen { get; } = new TextScreen();

        /// <summary>(Re)starts the stand-in servers with the data file as edited.</summary>
        public void UseData(Action<JsonNode> edit)
        {
            Stop();
            var data = JsonNode.Parse(File.ReadAllText(Path.Combine(ServerFolder, "members.json")));
            edit(data);
            var dataFile = Path.Combine(_folder, "members.json");
            File.WriteAllText(dataFile, data.ToJsonString());
            var dll = Path.Combine(ServerFolder, "bin", "Debug", "net10.0", "StandInServers.dll");
            _server = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" --urls https://127.0.0.1:{_port} --data \"{dataFile}\"") { UseShellExecute = false });
            Until(() => { try { using (new TcpClient("127.0.0.1", _port)) return true; } catch (SocketException) { return false; } }, "the stand-in servers to listen");
        }

        public void Stop()
        {
            if (_server != null && !_server.HasExited)
            {
                _server.Kill();
                _server.WaitForExit();
            }
        }

        /// <summary>Shows the page as the app's main page, in a navigation page, and returns it.</summary>
        public T Show<T>(Func<T> create) where T : Page => Phone.Invoke(() =>
        {
            while (Application.Current.MainPage.Navigation.ModalStack.Count > 0)
            {
                Application.Current.MainPage.Navigation.PopModalAsync(false);
            }
            var page = create();
            Application.Current.MainPage = new NavigationPage(page);
            return page;
        });

        /// <summary>Waits until the condition, checked on the main thread, holds.</summary>
        public static void Until(Func<bool> condition, string what, int seconds = 20)
        {
            var watch = Stopwatch.StartNew();
            while (!Phone.Invoke(condition))
            {
                if (watch.Elapsed.TotalSeconds > seconds)
                {
                    throw new TimeoutException($"waited {seconds} s for {what}; dialogs: {string.Join("; ", Phone.Dialogs.Select(d => $"{d.Title} {d.Message}"))}; shown: {string.Join("; ", Phone.Shown.TakeLast(3))}");
                }
                Thread.Sleep(50);
            }
        }

        /// <summary>Waits for a dialog with the title and answers it with the button.</summary>
        public static Dialog Answer(string title, string button)
        {
            Until(() => Phone.Dialogs.Any(d => d.Title == title), $"the dialog \"{title}\"");
            var dialog = Phone.Dialogs.First(d => d.Title == title);
            Assert.True(Phone.Answer(button, title));
            return dialog;
        }

        /// <summary>Answers the warning the login page gives where this machine's check says rooted (running as root).</summary>
        public static void AnswerRootWarning()
        {
            if (Environment.IsPrivilegedProcess)
            {
                Answer("Warning", "OK");
            }
        }

        /// <summary>Dismisses every dialog still open, with its last button.</summary>
        public static void Clear()
        {
            while (Phone.Dialogs.FirstOrDefault() is Dialog dialog)
            {
                Phone.Answer(dialog.Buttons.Last());
            }
        }

        /// <summary>Waits for the main page after a sign-in, declining the one-time biometric offer.</summary>
        public static void UntilSignedIn()
        {
            Until(() =>
            {
                Phone.Answer("No", "Sign in with Fingerprint ID");
                return Application.Current.MainPage.Navigation.NavigationStack[0] is Views.MainPage;
            }, "the main page");
        }

        /// <summary>Signs in through the app's identity service and loads the member's dashboard as the app does.</summary>
        public static DashboardRs SignIn(string userName, string password)
        {
            var identity = new OktaIdentityService(App.IdentityClient, App.IdentityOptions, new Logging(), App.SessionId);
            Assert.True(identity.LoginAsync(new UserCredentials(userName, password), Guid.NewGuid()).Result.Payload.AuthSuccess);
            return App.DashboardRs = new AzureDataStore(App.SolrolixApiClient, new Logging()).GetDashboard(Guid.NewGuid(), Guid.NewGuid()).Result.Payload;
        }

        /// <summary>The page on top of the modal stack (inside its navigation page), or null.</summary>
        public static Page Top => Phone.Invoke(() =>
        {
            var modal = Application.Current.MainPage.Navigation.ModalStack.LastOrDefault();
            return (modal as NavigationPage)?.CurrentPage ?? modal;
        });

        /// <summary>What a device showed last (dialer, browser, toast, orientation, survey).</summary>
        public static string LastShown => Phone.Invoke(() => Phone.Shown.LastOrDefault());

        /// <summary>How many times the app has crashed on the main thread so far.</summary>
        public static int Crashes => Phone.Invoke(() => Phone.Shown.Count(s => s.StartsWith("[crash]")));

        /// <summary>Waits until the text shows on the screen.</summary>
        public void See(string text) => Number(text);

        /// <summary>Taps the first element on the screen whose line contains the text, once it shows.</summary>
        public void Tap(string text) => Assert.Null(Screen.Execute($"tap {Number(text)}"));

        /// <summary>Types into the first entry whose line contains the text (its placeholder or contents).</summary>
        public void Type(string text, string value) => Assert.Null(Screen.Execute($"type {Number(text)} {value}"));

        private int Number(string text)
        {
            string line = null;
            Until(() => (line = Screen.Render().FirstOrDefault(l => l.Contains(text) && char.IsDigit(l.Trim()[0]))) != null, $"\"{text}\" on the screen");
            return int.Parse(line.Trim().Split('.')[0]);
        }

        /// <summary>The screen's text: what the user sees.</summary>
        public string Text => string.Join("\n", Screen.Render());

        public void Dispose()
        {
            Stop();
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static string FindRoot()
        {
            var folder = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(folder, "JaldeTor.sln")))
            {
                folder = Path.GetDirectoryName(folder);
            }
            return folder;
        }
    }

    [CollectionDefinition("phone")]
    public class PhoneCollection : ICollectionFixture<PhoneFixture> { }
}
