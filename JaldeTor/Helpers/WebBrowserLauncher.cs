/*
 * Opens a web address, trimmed of surrounding whitespace, in the browser with the given launch
 * mode through Xamarin.Essentials.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace JaldeTor.Helpers
{
    public static class WebBrowserLauncher
    {
        public static Task OpenBrowser(string uri, BrowserLaunchMode launchMode) =>
            Browser.OpenAsync(new Uri(uri.Trim()), launchMode);
    }
}
