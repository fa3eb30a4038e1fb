/*
 * Hands callers an ad client; every call builds a new Android client without any platform check.
 */
using AppodealAds.Unity.Android;

namespace AppodealAds.Unity
{
    class AppodealAdsClientFactory
    {
        internal static Common.IAppodealAdsClient GetAppodealAdsClient()
        {
            return new AndroidAppodealClient();

        }
    }
}
