// Stand-in for the Tapsell Plus ad SDK: there is no ad network here. Once initialised, every zone asked for has
// an ad ready, and showing it opens, rewards and closes it at once (a test may have the player close it before
// its reward); before that, and for a zone with no ready ad, the error callback answers.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TapsellPlusSDK
{
    public class TapsellPlus
    {
        static string key;
        static readonly HashSet<string> ready = new HashSet<string>();
        public static bool ClosedBeforeReward;

        internal static void Reset()
        {
            key = null;
            ready.Clear();
            ClosedBeforeReward = false;
        }

        public static void initialize(string appKey)
        {
            key = appKey;
            Debug.Log("Tapsell Plus: initialized");
        }

        public static void requestRewardedVideo(string zoneId, Action<string> onResponse, Action<TapsellError> onError) =>
            Request(zoneId, onResponse, onError);

        public static void requestInterstitial(string zoneId, Action<string> onResponse, Action<TapsellError> onError) =>
            Request(zoneId, onResponse, onError);

        static void Request(string zoneId, Action<string> onResponse, Action<TapsellError> onError)
        {
            if (Failed(key == null, zoneId, "Tapsell Plus is not initialized", onError))
                return;
            ready.Add(zoneId);
            onResponse(zoneId);
        }

        static bool Failed(bool failed, string zoneId, string message, Action<TapsellError> onError)
        {
            if (failed)
                onError(new TapsellError { zoneId = zoneId, message = message });
            return failed;
        }

        public static void showAd(string zoneId, Action<string> onOpenAd, Action<string> onCloseAd, Action<string> onReward, Action<TapsellError> onError)
        {
            if (Failed(!ready.Remove(zoneId), zoneId, "no ad is ready in " + zoneId, onError))
                return;
            onOpenAd(zoneId);
            if (!ClosedBeforeReward)
                onReward(zoneId);
            onCloseAd(zoneId);
        }

        public static void showBannerAd(string zoneId, int bannerType, int horizontalGravity, int verticalGravity, Action<string> onResponse, Action<TapsellError> onError)
        {
            if (Failed(key == null, zoneId, "Tapsell Plus is not initialized", onError))
                return;
            Debug.Log("Tapsell Plus: banner shown in " + zoneId);
            onResponse(zoneId);
        }

        public static void hideBanner() => Debug.Log("Tapsell Plus: banner hidden");
    }
}

namespace TapsellPlusSDK.UnifiedNativeAds
{
    // MenuLoader's using names this namespace; nothing in it is called.
    internal class NativeAd { }
}
