/*
 * Stand-in for the Appodeal ads SDK. Appodeal reaches the client through AppodealAdsClientFactory;
 * the Android client plays a rewarded video as a few seconds of game time, then calls Shown,
 * Finished and Closed on the listener set by then. No ad network is reached.
 */
using System.Collections;
using UnityEngine;
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Common
{
    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoLoaded();
        void onRewardedVideoFailedToLoad();
        void onRewardedVideoShown();
        void onRewardedVideoFinished(int amount, string name);
        void onRewardedVideoClosed();
    }

    public interface IAppodealAdsClient
    {
        void show(int adTypes);
        void setRewardedVideoCallbacks(IRewardedVideoAdListener listener);
    }
}

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public const int REWARDED_VIDEO = 128;
        static IAppodealAdsClient client;
        static IAppodealAdsClient Client => client ?? (client = AppodealAdsClientFactory.GetAppodealAdsClient());

        public static void show(int adTypes) => Client.show(adTypes);
        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener) => Client.setRewardedVideoCallbacks(listener);
    }
}

namespace AppodealAds.Unity.Android
{
    public class AndroidAppodealClient : IAppodealAdsClient
    {
        // The rewarded video placement's settings.
        const float VideoSeconds = 5f;
        const int RewardAmount = 100;
        const string RewardCurrency = "coins";

        IRewardedVideoAdListener listener;

        public void setRewardedVideoCallbacks(IRewardedVideoAdListener listener) => this.listener = listener;

        public void show(int adTypes)
        {
            var player = new GameObject("rewardedVideo").AddComponent<VideoPlayer>();
            Object.DontDestroyOnLoad(player);
            player.StartCoroutine(player.Play(this));
        }

        class VideoPlayer : MonoBehaviour
        {
            internal IEnumerator Play(AndroidAppodealClient client)
            {
                yield return new WaitForSeconds(VideoSeconds);
                client.listener?.onRewardedVideoShown();
                client.listener?.onRewardedVideoFinished(RewardAmount, RewardCurrency);
                client.listener?.onRewardedVideoClosed();
                Destroy(gameObject);
            }
        }
    }
}
