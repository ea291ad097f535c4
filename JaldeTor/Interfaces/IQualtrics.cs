/*
 * Contract for getting or showing a survey from brand, project and intercept ids.
 */
namespace JaldeTor.Interfaces
{
    public interface IQualtrics
    {
        string GetSurveyURL(string brand_id, string project_id, string intercept_id);

        void DisplayQualtricsSurvey(string brand_id, string project_id, string intercept_id);
    }
}
