// Stand-in for Syncfusion.Licensing: registering a key grants nothing; the stand-in controls are
// not Syncfusion's and need no licence.
namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        public static void RegisterLicense(string licenseKey)
        {
        }
    }
}
