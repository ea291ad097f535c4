// Stand-in for Plugin.DeviceOrientation: the stand-in phone shows on the screen which orientation
// the app locks.
using Plugin.DeviceOrientation.Abstractions;
using Xamarin.Essentials;

namespace Plugin.DeviceOrientation
{
    public static class CrossDeviceOrientation
    {
        public static IDeviceOrientation Current { get; } = new ScreenOrientation();

        private class ScreenOrientation : IDeviceOrientation
        {
            /// <summary>
            /// Unlike the plugin, which locks the screen's rotation, this only shows the
            /// orientation on the screen.
            /// </summary>
            public void LockOrientation(DeviceOrientations orientation) => DeviceScreen.Show($"[orientation] locked to {orientation}");
        }
    }
}

namespace Plugin.DeviceOrientation.Abstractions
{
    public interface IDeviceOrientation
    {
        void LockOrientation(DeviceOrientations orientation);
    }

    public enum DeviceOrientations { Undefined, Landscape, Portrait, LandscapeFlipped, PortraitFlipped }
}
