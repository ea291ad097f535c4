using System;
using System.IO;
using System.Linq;
using Com.Qualtrics.Digital;
using JaldeTor.ViewModels;
using StandInPhone;
using Xamarin.Forms;
using Xunit;

namespace JaldeTor.Tests
{
    /// <summary>The survey SDK's binding on the stand-in Java runtime, and the app's survey jobs through it.</summary>
    [Collection("phone")]
    public class QualtricsTests
    {
        private readonly PhoneFixture _phone;

        public QualtricsTests(PhoneFixture phone)
        {
            _phone = phone;
            PhoneFixture.Clear();
        }

        private class Callback : Java.Lang.Object, IQualtricsCallback, IQualtricsInitializationCallback
        {
            public TargetingResult Targeting { get; private set; }

            public InitializationResult Initialization { get; private set; }

            public void Run(TargetingResult p0) => Targeting = p0;

            public void Run(InitializationResult p0) => Initialization = p0;
        }

        private static Callback Evaluate(string interceptId)
        {
            var callback = new Callback();
            Qualtrics.Instance().Initialize(AppConstants.Q1_BRAND_ID, AppConstants.Q1_PROJECT_ID, interceptId, Android.App.Application.Context, callback);
            Qualtrics.Instance().EvaluateTargetingLogic(callback);
            return callback;
        }

        [Fact]
        public void ADefinedInterceptPassesWithItsSurveyUrlAndDisplaysIt()
        {
            var callback = Evaluate(AppConstants.Q1_INTERCEPT_ID);
            Assert.True(callback.Initialization.Passed());
            Assert.True(callback.Targeting.Passed());
            Assert.Same(TargetingResultStatus.Passed, callback.Targeting.TargetingResultStatus);
            Assert.Equal("https://feedback.healthplan.example/jfe/form/SV_signout?Q_CHL=si_appsdk", callback.Targeting.SurveyUrl);
            Assert.Null(callback.Targeting.Error);
            Assert.True(Qualtrics.Instance().Display(Android.App.Application.Context));
            PhoneFixture.Until(() => Phone.Shown.LastOrDefault() == "[survey] " + callback.Targeting.SurveyUrl, "the survey");
        }

        [Fact]
        public void AnUndefinedInterceptFailsItsLogicAndDisplaysNothing()
        {
            var callback = Evaluate("SI_NOT_DEFINED");
            Assert.False(callback.Targeting.Passed());
            Assert.Same(TargetingResultStatus.FailedLogic, callback.Targeting.TargetingResultStatus);
            Assert.Null(callback.Targeting.SurveyUrl);
            Assert.False(Qualtrics.Instance().Display(Android.App.Application.Context));
            Assert.Equal(5, TargetingResultStatus.Values().Length);

            Qualtrics.Instance().Initialize("", AppConstants.Q1_PROJECT_ID, AppConstants.Q1_INTERCEPT_ID, Android.App.Application.Context, callback);
            Assert.False(callback.Initialization.Passed());
        }

        [Fact]
        public void FeedbackOpensTheSurveyOrTheFixedUrlWhenTheInterceptIsNotDefined()
        {
            PhoneFixture.SignIn("ann.lee@example.com", "Winter-2026");
            var viewModel = Phone.Invoke(() => new MoreTabViewModel());
            Phone.Invoke(() => viewModel.FeedbackItemClickCommand.Execute(null));
            PhoneFixture.Answer("You are being directed to solrolix.example", "Continue");
            PhoneFixture.Until(() => Phone.Shown.LastOrDefault() == "[browser] https://feedback.healthplan.example/jfe/form/SV_feedback?Q_CHL=si_appsdk", "the survey in the browser");

            var intercept = AppConstants.Q2_INTERCEPT_ID;
            AppConstants.Q2_INTERCEPT_ID = "SI_NOT_DEFINED";
            try
            {
                Phone.Invoke(() => viewModel.FeedbackItemClickCommand.Execute(null));
                PhoneFixture.Answer("You are being directed to solrolix.example", "Continue");
                PhoneFixture.Until(() => Phone.Shown.LastOrDefault() == "[browser] " + AppConstants.Q2_SURVEY_URL, "the fixed survey URL");
            }
            finally
            {
                AppConstants.Q2_INTERCEPT_ID = intercept;
            }
        }
    }
}
