// Stand-in for Syncfusion.Licensing (paid licence, not served): the key is not checked and grants nothing.
namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        public static void RegisterLicense(string licenseKey)
        {
        }
    }
}
