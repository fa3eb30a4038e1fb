// Stand-in for the Appodeal SDK's Android client (not the real SDK, and no ad service): a video
// loads on a later frame, plays for a few seconds of game time on a "Rewarded video" screen with a
// "Close ad" button, and every callback comes on a later frame.
using System;
using System.Collections;
using AppodealAds.Unity.Common;
using UnityEngine;
using UnityEngine.UI;

namespace AppodealAds.Unity.Android
{
    public class AndroidAppodealClient : IAppodealAdsClient
    {
        /// <summary>The host's setting for no ads to show: every load fails.</summary>
        public static bool noAds;

        RewardedVideoPlayer player;

        RewardedVideoPlayer Player => player ? player : player = RewardedVideoPlayer.Create();

        /// <summary>
        /// The network name is ignored and nothing happens here, whereas the SDK stops using that
        /// ad network.
        /// </summary>
        public void disableNetwork(string network) { }

        public void disableLocationPermissionCheck() { }

        /// <summary>
        /// The app key and ad types are ignored, and only a rewarded video starts loading. The SDK,
        /// by contrast, initializes the requested ad types for that key.
        /// </summary>
        public void initialize(string appKey, int adTypes) => Player.Load();

        public void setRewardedVideoCallbacks(IRewardedVideoAdListener listener) => Player.listener = listener;

        public bool isLoaded(int adTypes) => Player.loaded;

        public bool show(int adTypes) => Player.Show();
    }

    class RewardedVideoPlayer : MonoBehaviour
    {
        const float videoSeconds = 5;

        internal IRewardedVideoAdListener listener;
        internal bool loaded;
        bool loading, closedEarly;
        GameObject screen;

        internal static RewardedVideoPlayer Create()
        {
            var holder = new GameObject("Appodeal");
            DontDestroyOnLoad(holder);
            var player = holder.AddComponent<RewardedVideoPlayer>();
            player.screen = new GameObject("Rewarded video");
            player.screen.transform.SetParent(holder.transform);
            player.screen.AddComponent<Text>().text = "Rewarded video playing";
            player.screen.SetActive(false);
            var close = new GameObject("Close ad");
            close.transform.SetParent(player.screen.transform);
            close.AddComponent<Button>().onClick.AddListener(() => player.closedEarly = true);
            return player;
        }

        internal void Load()
        {
            if (!loaded && !loading)
                StartCoroutine(Loading());
        }

        IEnumerator Loading()
        {
            loading = true;
            yield return null;
            loading = false;
            loaded = !AndroidAppodealClient.noAds;
            Call(loaded ? listener.onRewardedVideoLoaded : listener.onRewardedVideoFailedToLoad);
        }

        internal bool Show()
        {
            if (!loaded)
                return false;
            loaded = false;
            StartCoroutine(Playing());
            return true;
        }

        IEnumerator Playing()
        {
            closedEarly = false;
            yield return null;
            screen.SetActive(true);
            Call(listener.onRewardedVideoShown);
            for (float played = 0; played < videoSeconds && !closedEarly; played += Time.deltaTime)
                yield return null;
            screen.SetActive(false);
            if (!closedEarly)
                Call(() => listener.onRewardedVideoFinished(1, "reward"));
            Call(() => listener.onRewardedVideoClosed(!closedEarly));
            Load();
        }

        static void Call(Action callback)
        {
            try { callback(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }
}
