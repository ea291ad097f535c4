/*
 * Runs the More tab's feedback command twice through the survey jobs. With the configured
 * intercept id, the browser should open the intercept's survey URL. With the id set to
 * "SI_NOT_DEFINED", it should open the fixed Q2_SURVEY_URL instead.
 */
using System.Linq;
using JaldeTor.ViewModels;
using StandInPhone;
using Xunit;

namespace JaldeTor.Tests
{
    /// <summary>The app's survey jobs, through the survey SDK's binding on the stand-in Java runtime.</summary>
    [Collection("phone")]
    public class QualtricsTests
    {
        public QualtricsTests()
        {
            // The phone is shared by the whole collection, so dialogs left open by earlier tests
            // are dismissed first.
            PhoneFixture.Clear();
        }

        [Fact]
        public void FeedbackOpensTheSurveyOrTheFixedUrlWhenTheInterceptIsNotDefined()
        {
            PhoneFixture.SignIn("ann.lee@example.com", "Winter-2026");
            var viewModel = Phone.Invoke(() => new MoreTabViewModel());
            Phone.Invoke(() => viewModel.FeedbackItemClickCommand.Execute(null));
            // The command asks for confirmation before it leaves the app, and nothing reaches the
            // browser until Continue is pressed.
            PhoneFixture.Answer("You are being directed to solrolix.example", "Continue");
            PhoneFixture.Until(() => Phone.Shown.LastOrDefault() == "[browser] https://feedback.healthplan.example/jfe/form/SV_feedback?Q_CHL=si_appsdk", "the survey in the browser");

            var intercept = AppConstants.Q2_INTERCEPT_ID;
            // This is a static setting shared with every other test, so the finally block puts the
            // saved value back even if the wait times out.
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
