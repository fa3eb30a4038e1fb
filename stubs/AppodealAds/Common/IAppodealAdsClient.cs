// Stand-in for the Appodeal SDK's client interface (not the real SDK): the calls that Appodeal
// hands on to a platform client.
namespace AppodealAds.Unity.Common
{
    public interface IAppodealAdsClient
    {
        void disableNetwork(string network);
        void disableLocationPermissionCheck();
        void initialize(string appKey, int adTypes);
        void setRewardedVideoCallbacks(IRewardedVideoAdListener listener);
        bool isLoaded(int adTypes);
        bool show(int adTypes);
    }
}
