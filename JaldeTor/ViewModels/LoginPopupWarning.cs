/*
 * Names the warning popups shown at login; None means no warning popup is shown.
 */
namespace JaldeTor.ViewModels
{
    public enum LoginPopupWarning
    {
        None,
        DeprecatedPopup,
        RecommendedPopup,
        CertPinningPopup
    }
}
