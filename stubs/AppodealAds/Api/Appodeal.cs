// Stand-in for the Appodeal SDK's static API (not the real SDK): each call goes to the client that
// AppodealAdsClientFactory returns. No key is asked for.
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Api
{
    public class Appodeal
    {
        public const int REWARDED_VIDEO = 128;

        static IAppodealAdsClient client;

        static IAppodealAdsClient Client => client ??= AppodealAdsClientFactory.GetAppodealAdsClient();

        public static void disableNetwork(string network) => Client.disableNetwork(network);

        public static void disableLocationPermissionCheck() => Client.disableLocationPermissionCheck();

        public static void initialize(string appKey, int adTypes) => Client.initialize(appKey, adTypes);

        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener) => Client.setRewardedVideoCallbacks(listener);

        public static bool isLoaded(int adTypes) => Client.isLoaded(adTypes);

        public static bool show(int adTypes) => Client.show(adTypes);
    }
}
