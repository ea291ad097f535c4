// Stand-in for Plugin.Messaging (Xam.Plugins.Messaging): the phone dialer of the stand-in phone,
// which shows the number it dials on the screen.
using Xamarin.Essentials;

namespace Plugin.Messaging
{
    public static class CrossMessaging
    {
        public static IMessaging Current { get; } = new Messaging();

        private class Messaging : IMessaging
        {
            public IPhoneCallTask PhoneDialer { get; } = new PhoneCallTask();
        }

        private class PhoneCallTask : IPhoneCallTask
        {
            public bool CanMakePhoneCall => true;

            public void MakePhoneCall(string number, string name = null) =>
                DeviceScreen.Show($"[dialer] calling {number}{(string.IsNullOrEmpty(name) || name == number ? "" : $" ({name})")}");
        }
    }

    public interface IMessaging
    {
        IPhoneCallTask PhoneDialer { get; }
    }

    public interface IPhoneCallTask
    {
        bool CanMakePhoneCall { get; }

        void MakePhoneCall(string number, string name = null);
    }
}
