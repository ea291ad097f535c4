/*
 * Boots the app on the console device. Start brings up the phone platform and registers console
 * versions of the platform services, and CreateApp builds the App on the main thread and sends it
 * the start event. Main then hands input and output to the text screen until it returns. The
 * services report through the device screen or the phone's busy state, and card images go to files
 * under the phone's data folder. Surveys run through the survey SDK: initialize, then evaluate
 * targeting, and act only when both report passed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Com.Qualtrics.Digital;
using JaldeTor.Helpers;
using JaldeTor.Interfaces;
using JaldeTor.Models;
using StandInPhone;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace JaldeTor.Console
{
    /// <summary>
    /// The console head: what a platform head does for the app on the stand-in phone.
    /// </summary>
    public static class Head
    {
        /// <summary>Where saved card images land (the phone's photo album).</summary>
        public static string PhotoFolder => Path.Combine(Phone.DataFolder, "Photos");

        /// <summary>Sets up the stand-in platform and registers the head's platform services.</summary>
        public static void Start()
        {
            // The platform is started before any registration, and the SDK is registered before
            // the survey service that calls it.
            Phone.Start();
            DependencyService.Register<IHud, Hud>();
            DependencyService.Register<ISecurityCheck, SecurityCheck>();
            DependencyService.Register<ICard, Card>();
            DependencyService.Register<IAppleWallet, NoWallet>();
            DependencyService.Register<IOpenSettings, OpenSettings>();
            QualtricsSdk.Sdk.Register();
            DependencyService.Register<IQualtrics, Survey>();
        }

        /// <summary>Creates the app and starts it, on the main thread.</summary>
        public static App CreateApp() => Phone.Invoke(() =>
        {
            var app = new App();
            app.SendStart();
            return app;
        });

        public static void Main()
        {
            Start();
            CreateApp();
            // Runs after the app has started; Main ends when Run returns.
            new TextScreen().Run(System.Console.In, System.Console.Out);
        }

        private class Hud : IHud
        {
            /// <summary>
            /// Any Show, even one without a message, leaves Busy non-null; only Dismiss clears it
            /// to null. Progress and mask type are not shown.
            /// </summary>
            public void Show(string message = null, int progress = -1, MaskType maskType = MaskType.Clear) => Phone.Busy = message ?? "";

            public void Dismiss() => Phone.Busy = null;

            public void ShowToast(string message, bool showToastCentered = true, double timeoutMs = 1000) => DeviceScreen.Show($"[toast] {message}");

            public void ShowToast(string message, MaskType maskType, bool showToastCentered = true, double timeoutMs = 1000) => ShowToast(message);
        }

        private class SecurityCheck : ISecurityCheck
        {
            public bool CheckRootedJailBroke() => Environment.IsPrivilegedProcess;
        }

        private class Card : ICard
        {
            public void AddCardToWallet() => DeviceScreen.Show("[wallet] this device has no wallet");

            public void SaveIdCardToStorage(List<ImageDetailsModel> mList)
            {
                // CreateDirectory does nothing when the folder already exists; files with the same
                // imageName overwrite each other, so the last one in the list wins.
                Directory.CreateDirectory(PhotoFolder);
                foreach (var image in mList)
                {
                    File.WriteAllBytes(Path.Combine(PhotoFolder, image.imageName), image.imageBytes);
                }
                new Hud().ShowToast(LocaleConstants.YOUR_CARD_SUCCESSFULLY_ADDED_TO_PHOTOS);
            }
        }

        private class NoWallet : IAppleWallet
        {
            public bool IsAvailable() => false;

            public void AddCard(object sender, EventArgs e) => DeviceScreen.Show("[wallet] this device has no wallet");
        }

        /// <summary>The survey, through the survey SDK's binding.</summary>
        private class Survey : IQualtrics
        {
            public string GetSurveyURL(string brand_id, string project_id, string intercept_id)
            {
                string url = null;
                Evaluate(brand_id, project_id, intercept_id, result => url = result.SurveyUrl);
                return url;
            }

            public void DisplayQualtricsSurvey(string brand_id, string project_id, string intercept_id) =>
                Evaluate(brand_id, project_id, intercept_id, result => Qualtrics.Instance().Display(Android.App.Application.Context));

            /// <summary>
            /// Chains the two SDK calls: the targeting evaluation starts only inside a passed
            /// initialization callback, and passed runs only for a passed targeting result. A
            /// failure at either step ends the chain silently.
            /// </summary>
            private static void Evaluate(string brandId, string projectId, string interceptId, Action<TargetingResult> passed) =>
                Qualtrics.Instance().Initialize(brandId, projectId, interceptId, Android.App.Application.Context, new Callback<InitializationResult>(initialization =>
                {
                    if (initialization.Passed())
                    {
                        Qualtrics.Instance().EvaluateTargetingLogic(new Callback<TargetingResult>(result =>
                        {
                            if (result.Passed())
                            {
                                passed(result);
                            }
                        }));
                    }
                }));
        }

        /// <summary>
        /// One class serves both callback interfaces; T must match the result type the SDK passes,
        /// since Run casts through object and throws InvalidCastException otherwise. Deriving from
        /// Java.Lang.Object gives it a Java peer the SDK can call.
        /// </summary>
        private class Callback<T> : Java.Lang.Object, IQualtricsCallback, IQualtricsInitializationCallback
        {
            private readonly Action<T> _run;

            public Callback(Action<T> run) => _run = run;

            public void Run(TargetingResult p0) => _run((T)(object)p0);

            public void Run(InitializationResult p0) => _run((T)(object)p0);
        }

        private class OpenSettings : IOpenSettings
        {
            void IOpenSettings.OpenSettings() => DeviceScreen.Show("[settings] the app's settings are open");
        }
    }
}
