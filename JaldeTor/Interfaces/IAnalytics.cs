/*
 * Declares an analytics sink with an Enabled switch and an Init step. It records the user, view
 * lifecycle events, custom events, errors and timed performance figures.
 */
using System;
using System.Collections.Generic;

namespace JaldeTor.Interfaces
{
    public interface IAnalytics
    {
        bool Enabled { get; set; }

        void Init();

        /// <summary>
        /// The user properties are optional and default to null, so callers can pass just an
        /// identifier.
        /// </summary>
        void SetUser(string identifier, Dictionary<string, string> userProperties = null);

        void LogViewLoaded(string name);

        void LogViewUnloaded(string name);

        void LogViewDisplayed(string name);
        
        void LogViewHidden(string name);

        void LogEvent(string name, string category, string eventName, string eventData);

        void LogError(string name, string title, string message);

        /// <summary>
        /// The measured duration goes in as a TimeSpan, with optional extra string values.
        /// </summary>
        void LogPerformance(string category, TimeSpan performanceCounter, Dictionary<string, string> values = null);
    }
}
