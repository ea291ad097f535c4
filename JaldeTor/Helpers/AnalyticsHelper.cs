using System.Collections.Generic;
using Microsoft.AppCenter.Analytics;
using Xamarin.Forms;

namespace JaldeTor.Helpers
{
    /// <summary>
    /// Page view events for App Center.
    /// </summary>
    public static class AnalyticsHelper
    {
        public static void LogOnDisappearing(string pageName)
        {
            Analytics.TrackEvent("PageDisappearing", new Dictionary<string, string> { { "Page", pageName } });
        }

        /// <summary>
        /// A page gets a parent when it is shown and loses it when it is removed.
        /// </summary>
        public static void LogOnParentSet(Element parent, string pageName)
        {
            Analytics.TrackEvent(parent == null ? "PageRemoved" : "PageShown", new Dictionary<string, string> { { "Page", pageName } });
        }
    }
}
