namespace JaldeTor.Interfaces
{
    /// <summary>
    /// This interface is responsible for checking state of app
    /// </summary>
    public interface IStateService
    {
        bool IsJSONDebugMode();
        
        /// <summary>
        /// Check to see if Terms and Conditions are required.
        /// </summary>
        bool IsTermsAndConditionsRequired();

        /// <summary>
        /// This sets the value that IsTermsAndConditionsRequired returns.
        /// </summary>
        void SetTermsAndConditionsRequired(bool tcr);

        /// <returns>The string with terms and conditions.</returns>
        string GetTermsAndConditions();
    }
}
