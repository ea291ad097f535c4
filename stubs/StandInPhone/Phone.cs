// Stand-in for the phone that hosts the app: the Xamarin.Forms platform services (a main thread
// with its queue, timers, named sizes, the browser), the system resources, the saved application
// properties (a file under the user's data folder) and the dialogs (alerts, action sheets, device
// prompts) that the user answers on the screen.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace StandInPhone
{
    /// <summary>A dialog waiting for the user: an alert, an action sheet or a device prompt.</summary>
    public class Dialog
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string[] Buttons { get; set; }
        internal Action<string> Complete { get; set; }
    }

    public static class Phone
    {
        private static readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        private static readonly List<Dialog> _dialogs = new List<Dialog>();
        private static Thread _mainThread;
        private static List<Page> _shownPages = new List<Page>();

        public static string DataFolder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "JaldeTor");

        /// <summary>Lines the devices (dialer, browser, orientation, toasts) showed, in order.</summary>
        public static List<string> Shown { get; } = new List<string>();

        /// <summary>The busy message the app shows, or null.</summary>
        public static string Busy { get; set; }

        public static bool IsMainThread => Thread.CurrentThread == _mainThread;

        /// <summary>Starts the main thread and installs the platform; safe to call more than once.</summary>
        public static void Start()
        {
            if (_mainThread != null)
            {
                return;
            }
            // The phone is set to US English, the app's language and currency.
            var culture = new CultureInfo("en-US");
            culture.NumberFormat.NumberDecimalDigits = 2;
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CurrentCulture = culture;
            _mainThread = new Thread(Loop) { IsBackground = true, Name = "main" };
            _mainThread.Start();
            Device.PlatformServices = new PlatformServices();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            DependencyService.Register<IDeserializer, PropertiesFile>();
            MessagingCenter.Subscribe<Page, AlertArguments>(typeof(Phone), Page.AlertSignalName, (page, a) =>
                Add(new Dialog { Title = a.Title, Message = a.Message, Buttons = new[] { a.Accept, a.Cancel }.Where(b => b != null).ToArray(), Complete = b => a.SetResult(b == a.Accept) }));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(typeof(Phone), Page.ActionSheetSignalName, (page, a) =>
                Add(new Dialog { Title = a.Title, Buttons = a.Buttons.Concat(new[] { a.Destruction, a.Cancel }).Where(b => b != null).ToArray(), Complete = a.SetResult }));
            DeviceScreen.Show = text => Post(() => Shown.Add(text));
            DeviceScreen.Ask = question =>
            {
                var answer = new TaskCompletionSource<bool>();
                Post(() => Add(new Dialog { Message = question, Buttons = new[] { "yes", "no" }, Complete = b => answer.TrySetResult(b == "yes") }));
                return answer.Task;
            };
        }

        /// <summary>Queues an action on the main thread.</summary>
        public static void Post(Action action) => _queue.Add(action);

        /// <summary>Runs a function on the main thread and waits for its result (and for a task it returns).</summary>
        public static T Invoke<T>(Func<T> function)
        {
            if (IsMainThread)
            {
                return function();
            }
            var result = new TaskCompletionSource<T>();
            Post(() =>
            {
                try { result.SetResult(function()); }
                catch (Exception ex) { result.SetException(ex); }
            });
            return result.Task.GetAwaiter().GetResult();
        }

        public static void Invoke(Action action) => Invoke(() => { action(); return 0; });

        /// <summary>The dialogs waiting for the user, the oldest first.</summary>
        public static Dialog[] Dialogs => Invoke(() => _dialogs.ToArray());

        /// <summary>Answers the oldest dialog (with the title, when one is given) with one of its buttons; false when there is none or no such button.</summary>
        public static bool Answer(string button, string title = null) => Invoke(() =>
        {
            var dialog = _dialogs.FirstOrDefault(d => title == null || d.Title == title);
            var chosen = dialog?.Buttons.FirstOrDefault(b => string.Equals(b, button, StringComparison.OrdinalIgnoreCase));
            if (chosen == null)
            {
                return false;
            }
            _dialogs.Remove(dialog);
            dialog.Complete(chosen);
            return true;
        });

        /// <summary>Marks every page and view under the element as shown by the platform, so alerts reach the screen.</summary>
        public static void Enable(Element element)
        {
            if (element is VisualElement visual && !visual.IsPlatformEnabled)
            {
                visual.IsPlatformEnabled = true;
            }
            foreach (var child in element.LogicalChildren)
            {
                Enable(child);
            }
        }

        private static void Add(Dialog dialog) => _dialogs.Add(dialog);

        private static void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(new MainThreadContext());
            foreach (var action in _queue.GetConsumingEnumerable())
            {
                try
                {
                    action();
                    if (Application.Current?.MainPage is Page main)
                    {
                        Enable(Application.Current);
                        main.Navigation.ModalStack.ToList().ForEach(Enable);
                        // The pages shown (the page on top and the current page of each navigation or tabbed
                        // page in it) appear, and those no longer shown disappear, as a platform shows them.
                        var shown = new List<Page>();
                        for (var page = main.Navigation.ModalStack.LastOrDefault() ?? main; page != null; page = (page as IPageContainer<Page>)?.CurrentPage)
                        {
                            shown.Add(page);
                        }
                        _shownPages.Except(shown).Reverse().ToList().ForEach(page => page.SendDisappearing());
                        shown.Except(_shownPages).ToList().ForEach(page => page.SendAppearing());
                        _shownPages = shown;
                    }
                }
                catch (Exception ex)
                {
                    Shown.Add($"[crash] {ex}");
                }
            }
        }

        private class MainThreadContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => Phone.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state) => Invoke(() => d(state));
        }

        private class PlatformServices : IPlatformServices
        {
            public bool IsInvokeRequired => !IsMainThread;

            /// <summary>
            /// Always light here, while a phone reports the theme the user set.
            /// </summary>
            public OSAppTheme RequestedTheme => OSAppTheme.Light;

            /// <summary>
            /// Always Android, so code that branches on Device.RuntimePlatform takes its Android
            /// path.
            /// </summary>
            public string RuntimePlatform => Device.Android;

            public void BeginInvokeOnMainThread(Action action) => Post(action);

            public Ticker CreateTicker() => new TimerTicker();

            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

            public string GetHash(string input) => GetMD5Hash(input);

            public string GetMD5Hash(string input)
            {
                using (var md5 = MD5.Create())
                {
                    return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
                }
            }

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                switch (size)
                {
                    case NamedSize.Micro: return 10;
                    case NamedSize.Small: return 12;
                    case NamedSize.Caption: return 12;
                    case NamedSize.Medium: return 17;
                    case NamedSize.Body: return 16;
                    case NamedSize.Subtitle: return 18;
                    case NamedSize.Header: return 20;
                    case NamedSize.Large: return 22;
                    case NamedSize.Title: return 24;
                    default: return 14;
                }
            }

            /// <summary>
            /// Every name gives Color.Default here, while Android gives the system colour for a
            /// name it knows.
            /// </summary>
            public Color GetNamedColor(string name) => Color.Default;

            public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
            {
                using (var client = new HttpClient())
                {
                    return new MemoryStream(await client.GetByteArrayAsync(uri, cancellationToken));
                }
            }

            public IIsolatedStorageFile GetUserStoreForApplication() => new AppStorage();

            /// <summary>
            /// No browser opens; the address is only added to the lines shown on the screen.
            /// </summary>
            public void OpenUriAction(Uri uri) => DeviceScreen.Show($"[browser] {uri}");

            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                Timer timer = null;
                timer = new Timer(_ => Post(() =>
                {
                    if (!callback())
                    {
                        timer.Dispose();
                    }
                }), null, interval, interval);
            }

            public void QuitApplication() => Environment.Exit(0);

            /// <summary>
            /// Views are not measured: every native size is the constraint capped at 360 by 40, so
            /// an unbounded width gives 360 whatever the view holds, unlike a platform, which
            /// measures its control.
            /// </summary>
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) =>
                new SizeRequest(new Size(Math.Min(widthConstraint, 360), Math.Min(heightConstraint, 40)));
        }

        /// <summary>The app's own storage: a folder under the phone's data folder.</summary>
        private class AppStorage : IIsolatedStorageFile
        {
            private static string Full(string path) => Path.Combine(DataFolder, "AppStorage", path);

            public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));

            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));

            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));

            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) =>
                Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
        }

        private class TimerTicker : Ticker
        {
            private Timer _timer;

            protected override void EnableTimer() => _timer = new Timer(_ => Post(() => SendSignals()), null, 16, 16);

            protected override void DisableTimer() => _timer?.Dispose();
        }

        private class SystemResources : ISystemResourcesProvider
        {
            /// <summary>
            /// The system resources are empty here, so the device styles such as
            /// Device.Styles.BodyStyle resolve to nothing, unlike on a platform, which supplies
            /// them.
            /// </summary>
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        private class PropertiesFile : IDeserializer
        {
            private static string FilePath => Path.Combine(DataFolder, "properties.json");

            /// <summary>
            /// Json.NET reads values typed as object back as it sees fit, so a saved int comes back
            /// as a long and a saved object as a JSON token, unlike the Xamarin.Forms store, which
            /// gives back the types saved.
            /// </summary>
            public Task<IDictionary<string, object>> DeserializePropertiesAsync() =>
                Task.FromResult<IDictionary<string, object>>(File.Exists(FilePath)
                    ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath))
                    : new Dictionary<string, object>());

            public Task SerializePropertiesAsync(IDictionary<string, object> properties)
            {
                Directory.CreateDirectory(DataFolder);
                File.WriteAllText(FilePath, JsonConvert.SerializeObject(properties));
                return Task.CompletedTask;
            }
        }
    }
}
