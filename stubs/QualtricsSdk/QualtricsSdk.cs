// Stand-in for the survey SDK's Java side (com.qualtrics.digital), registered on the stand-in Java
// VM: initialize, evaluateTargetingLogic (passes for an intercept defined in intercepts.json, with
// that intercept's survey URL), display (shows the survey URL on the phone's screen), hide,
// registerViewVisit, the targeting result and its status values.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Java.Interop;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace QualtricsSdk
{
    public static class Sdk
    {
        private const string Package = "com/qualtrics/digital/";
        private static JavaObject _instance;

        public static string InterceptsFile => Path.Combine(AppContext.BaseDirectory, "intercepts.json");

        /// <summary>The survey views registered so far.</summary>
        public static List<string> ViewVisits { get; } = new List<string>();

        public static void Register()
        {
            var statusClass = JavaVM.DefineClass(Package + "TargetingResultStatus", "java/lang/Enum");
            var statuses = new[] { "passed", "failedLogic", "error", "sampledOut", "multipleDisplayPrevented" }
                .Select(name => new JavaObject(statusClass.Name, name)).ToArray();
            foreach (var status in statuses)
            {
                statusClass.StaticFields[$"{status.Value}.L{statusClass.Name};"] = status;
            }
            statusClass.StaticMethods[$"values.()[L{statusClass.Name};"] = args => new JavaObject("[L" + statusClass.Name + ";", statuses);
            statusClass.StaticMethods[$"valueOf.(Ljava/lang/String;)L{statusClass.Name};"] = args =>
                statuses.FirstOrDefault(s => (string)s.Value == (string)((JavaObject)args[0]).Value)
                ?? throw new ArgumentException("No enum constant " + ((JavaObject)args[0]).Value);

            var result = JavaVM.DefineClass(Package + "TargetingResult");
            result.Methods["passed.()Z"] = (self, args) => (string)self.Fields["status"].Value == "passed";
            result.Methods["getSurveyUrl.()Ljava/lang/String;"] = (self, args) => self.Fields.TryGetValue("surveyUrl", out var url) ? url : null;
            result.Methods["getError.()Ljava/lang/Exception;"] = (self, args) => self.Fields.TryGetValue("error", out var error) ? error : null;
            result.Methods[$"getTargetingResultStatus.()L{statusClass.Name};"] = (self, args) => self.Fields["status"];
            // Recording a click or an impression does nothing here and returns null.
            result.Methods["recordClick.()V"] = (self, args) => null;
            result.Methods["recordImpression.()V"] = (self, args) => null;

            var initialization = JavaVM.DefineClass(Package + "InitializationResult");
            initialization.Methods["passed.()Z"] = (self, args) => self.Value is true;
            initialization.Methods["getMessage.()Ljava/lang/String;"] = (self, args) => self.Fields["message"];

            var qualtrics = JavaVM.DefineClass(Package + "Qualtrics");
            qualtrics.StaticMethods[$"instance.()L{qualtrics.Name};"] = args => _instance ?? (_instance = new JavaObject(qualtrics.Name));
            qualtrics.Methods["initialize.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Landroid/content/Context;)V"] =
                (self, args) => Initialize(self, args);
            qualtrics.Methods[$"initialize.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Landroid/content/Context;L{Package}IQualtricsInitializationCallback;)V"] =
                (self, args) =>
                {
                    var outcome = Initialize(self, args);
                    if (args[4] is JavaObject callback)
                    {
                        JavaVM.Call(callback, $"run.(L{initialization.Name};)V", outcome);
                    }
                    return null;
                };
            qualtrics.Methods[$"evaluateTargetingLogic.(L{Package}IQualtricsCallback;)V"] = (self, args) =>
            {
                var intercept = self.Fields.TryGetValue("interceptId", out var id) ? (string)id?.Value : null;
                // Targeting is decided by the intercept's entry in intercepts.json, read anew on
                // each call, not by the logic the SDK evaluates for the intercept.
                var intercepts = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(InterceptsFile));
                var evaluated = new JavaObject(result.Name);
                if (intercept != null && intercepts.TryGetValue(intercept, out var url))
                {
                    evaluated.Fields["status"] = statuses[0];
                    evaluated.Fields["surveyUrl"] = self.Fields["surveyUrl"] = new JavaObject("java/lang/String", url);
                }
                else
                {
                    evaluated.Fields["status"] = statuses[1];
                    self.Fields.Remove("surveyUrl");
                }
                JavaVM.Call((JavaObject)args[0], $"run.(L{result.Name};)V", evaluated);
                return null;
            };
            qualtrics.Methods["display.(Landroid/content/Context;)Z"] = (self, args) =>
            {
                if (!self.Fields.TryGetValue("surveyUrl", out var url))
                {
                    return false;
                }
                // The survey is not opened as the SDK does; only its URL is shown on the screen,
                // and display is true only while the last evaluation passed and no hide has
                // followed it.
                DeviceScreen.Show($"[survey] {url.Value}");
                return true;
            };
            qualtrics.Methods["hide.()Z"] = (self, args) => self.Fields.Remove("surveyUrl");
            qualtrics.Methods["registerViewVisit.(Ljava/lang/String;)V"] = (self, args) =>
            {
                ViewVisits.Add((string)((JavaObject)args[0]).Value);
                return null;
            };
        }

        /// <summary>Keeps the brand, zone and intercept; initializing passes when all three are given.</summary>
        private static JavaObject Initialize(JavaObject self, object[] args)
        {
            string[] names = { "brandId", "zoneId", "interceptId" };
            for (var i = 0; i < names.Length; i++)
            {
                self.Fields[names[i]] = (JavaObject)args[i];
            }
            // No service is contacted: initializing passes or fails on the three strings alone.
            var passed = names.All(n => !string.IsNullOrEmpty((string)self.Fields[n]?.Value));
            var outcome = new JavaObject(Package + "InitializationResult", passed);
            outcome.Fields["message"] = new JavaObject("java/lang/String", passed ? "Initialized" : "A brand, zone and intercept are needed");
            return outcome;
        }
    }
}
