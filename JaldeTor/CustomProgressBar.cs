using Xamarin.Forms;

namespace JaldeTor
{
    /// <summary>
    /// The accumulator progress bar (Android); the platform renderer styles it.
    /// </summary>
    public class CustomProgressBar : ProgressBar { }

    /// <summary>
    /// The accumulator progress bar (iOS); the platform renderer styles it.
    /// </summary>
    public class CustomProgressView : ProgressBar { }

    /// <summary>
    /// Holds the full-screen card image; the platform renderer adds pinch to zoom.
    /// </summary>
    public class CustomImageViewContainer : ContentView { }
}
