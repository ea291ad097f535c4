// Stand-in for the device members of Xamarin.Essentials that the app calls, working on this machine:
// secure storage in a file under the user's data folder, connectivity from the machine's network
// interfaces, the app version from the entry assembly, and the browser and permission prompt
// handed to the stand-in phone's screen through DeviceScreen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Xamarin.Essentials
{
    /// <summary>Where the stand-in device shows what it does and asks the user; the text screen sets both.</summary>
    public static class DeviceScreen
    {
        public static Action<string> Show = Console.WriteLine;

        /// <summary>Asks the user a yes/no question; false until a screen answers.</summary>
        public static Func<string, Task<bool>> Ask = question => Task.FromResult(false);
    }

    public static class SecureStorage
    {
        private static readonly object _lock = new object();

        /// <summary>
        /// Values are plain JSON on disk, unlike Xamarin.Essentials, which encrypts them.
        /// </summary>
        public static string StoragePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "JaldeTor", "securestorage.json");

        public static Task<string> GetAsync(string key)
        {
            lock (_lock)
            {
                return Task.FromResult(Read().TryGetValue(key, out var value) ? value : null);
            }
        }

        public static Task SetAsync(string key, string value)
        {
            lock (_lock)
            {
                var all = Read();
                all[key] = value;
                Write(all);
            }
            return Task.CompletedTask;
        }

        public static bool Remove(string key)
        {
            lock (_lock)
            {
                var all = Read();
                var removed = all.Remove(key);
                Write(all);
                return removed;
            }
        }

        private static Dictionary<string, string> Read() => File.Exists(StoragePath)
            ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(StoragePath)) ?? new Dictionary<string, string>()
            : new Dictionary<string, string>();

        private static void Write(Dictionary<string, string> all)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(StoragePath));
            File.WriteAllText(StoragePath, JsonConvert.SerializeObject(all));
        }
    }

    public enum NetworkAccess { Unknown = 0, None = 1, Local = 2, ConstrainedInternet = 3, Internet = 4 }

    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess
        {
            get
            {
                // Any non-loopback interface that is up counts as Internet; reachability is never
                // checked.
                var up = NetworkInterface.GetAllNetworkInterfaces().Where(n => n.OperationalStatus == OperationalStatus.Up).ToList();
                if (up.Any(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback))
                    return NetworkAccess.Internet;
                return up.Count > 0 ? NetworkAccess.Local : NetworkAccess.None;
            }
        }
    }

    public static class AppInfo
    {
        private static Assembly App => Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();

        public static string VersionString => App.GetName().Version.ToString(3);

        public static string BuildString => App.GetName().Version.Revision.ToString();

        public static string PackageName => App.GetName().Name;
    }

    public readonly struct DevicePlatform
    {
        private readonly string _name;

        private DevicePlatform(string name) => _name = name;

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");

        public override string ToString() => _name;
    }

    public static class DeviceInfo
    {
        /// <summary>
        /// Always Android, whatever machine runs the stub.
        /// </summary>
        public static DevicePlatform Platform => DevicePlatform.Android;
    }

    public enum PermissionStatus { Unknown = 0, Denied = 1, Disabled = 2, Granted = 3, Restricted = 4 }

    public static class Permissions
    {
        private static readonly Dictionary<Type, PermissionStatus> _status = new Dictionary<Type, PermissionStatus>();

        public abstract class BasePermission { }

        public class StorageWrite : BasePermission { }

        public static Task<PermissionStatus> CheckStatusAsync<T>() where T : BasePermission, new() =>
            Task.FromResult(_status.TryGetValue(typeof(T), out var status) ? status : PermissionStatus.Unknown);

        public static bool ShouldShowRationale<T>() where T : BasePermission, new() =>
            _status.TryGetValue(typeof(T), out var status) && status == PermissionStatus.Denied;

        public static async Task<PermissionStatus> RequestAsync<T>() where T : BasePermission, new()
        {
            var granted = await DeviceScreen.Ask($"Allow the app the permission {typeof(T).Name}?");
            return _status[typeof(T)] = granted ? PermissionStatus.Granted : PermissionStatus.Denied;
        }
    }

    public enum BrowserLaunchMode { SystemPreferred = 0, External = 1 }

    public static class Browser
    {
        /// <summary>
        /// launchMode is ignored and nothing opens; always reports success.
        /// </summary>
        public static Task<bool> OpenAsync(Uri uri, BrowserLaunchMode launchMode)
        {
            DeviceScreen.Show($"[browser] {uri}");
            return Task.FromResult(true);
        }
    }
}
