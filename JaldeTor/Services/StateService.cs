/*
 * Keeps state in memory for one instance, with nothing persisted: a terms-and-conditions-required
 * flag that stays false until SetTermsAndConditionsRequired changes it, and terms text that starts
 * as an empty string. IsJSONDebugMode always returns false.
 */
namespace JaldeTor.Services
{
    using System.Runtime.CompilerServices;
    using JaldeTor.Interfaces;

    public class StateService : IStateService
    {

        bool TermsAndConditionsRequired = false;
        string TermsAndConditions = "";
        public StateService()
        {
        }

        public bool IsJSONDebugMode()

        {
            return false;

        }

        public bool IsTermsAndConditionsRequired()

        {
            return TermsAndConditionsRequired;

        }

        public void SetTermsAndConditionsRequired(bool tcr)

        {
            TermsAndConditionsRequired = tcr;
        }

        public string GetTermsAndConditions()
        {
            return TermsAndConditions;
        }
    }
}
