/*
 * Declares a progress overlay with show and dismiss, and toasts that disappear after a timeout.
 */
namespace JaldeTor.Interfaces
{
    public interface IHud
    {
        /// <summary>
        /// A progress of -1 is the default, used when no progress value is given.
        /// </summary>
        void Show(string message = null, int progress = -1, MaskType maskType = MaskType.Clear);

        void Dismiss();

        void ShowToast(string message, bool showToastCentered = true, double timeoutMs = 1000.0);

        void ShowToast(string message, MaskType maskType, bool showToastCentered = true, double timeoutMs = 1000.0);
    }

    /// <summary>
    /// Numbering starts at 1, so a zero MaskType matches no named value.
    /// </summary>
    public enum MaskType
    {
        None = 1,
        Clear = 2,
        Black = 3,
        Gradient = 4
    }
}
