// Stand-in for Microsoft.AppCenter, Microsoft.AppCenter.Analytics and Microsoft.AppCenter.Crashes:
// no telemetry service is reached; every call is recorded as one line in the AppCenter log
// (APPCENTER_LOG, default: <local application data>/JaldeTor/appcenter.log).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static string LogPath => Environment.GetEnvironmentVariable("APPCENTER_LOG")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "JaldeTor", "appcenter.log");

        private static readonly object _lock = new object();

        /// <summary>
        /// The app secret is ignored here, unlike the App Center SDK, which uses it to identify the
        /// app to the service.
        /// </summary>
        public static void Start(string appSecret, params Type[] services)
        {
            Record($"Start {string.Join(",", services.Select(s => s.Name))}");
        }

        public static void SetUserId(string userId)
        {
            Record($"SetUserId {userId}");
        }

        internal static void Record(string line)
        {
            lock (_lock)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(LogPath));
                File.AppendAllText(LogPath, $"{DateTime.Now:O} {line}{Environment.NewLine}");
            }
        }

        internal static string Format(IDictionary<string, string> properties) =>
            properties == null ? "" : " " + string.Join(" ", properties.Select(p => $"{p.Key}={p.Value}"));
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            AppCenter.Record($"Event {name}{AppCenter.Format(properties)}");
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            AppCenter.Record($"Error {exception.GetType().Name}: {exception.Message}{AppCenter.Format(properties)}");
        }
    }
}
