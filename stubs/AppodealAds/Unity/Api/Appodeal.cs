// Stands in for the Appodeal ad SDK: no network. initialize marks its ad types loaded, show writes
// one line naming the ad, and a rewarded video always plays to its end.
using System;
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Api
{
    public class Appodeal
    {
        public const int INTERSTITIAL = 1, BANNER_BOTTOM = 2, REWARDED_VIDEO = 4;

        static int loaded;
        static IRewardedVideoAdListener rewardedVideoListener;

        public static void disableLocationPermissionCheck()
        {
        }

        public static void initialize(string appKey, int adTypes)
        {
            loaded |= adTypes;
        }

        public static bool isLoaded(int adTypes)
        {
            return (loaded & adTypes) == adTypes;
        }

        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener)
        {
            rewardedVideoListener = listener;
        }

        public static bool show(int adTypes)
        {
            if (!isLoaded(adTypes))
            {
                return false;
            }
            Console.WriteLine("ad: " + (adTypes == INTERSTITIAL ? "interstitial" : adTypes == BANNER_BOTTOM ? "banner" : "rewarded video"));
            if (adTypes == REWARDED_VIDEO && rewardedVideoListener != null)
            {
                rewardedVideoListener.onRewardedVideoShown();
                rewardedVideoListener.onRewardedVideoFinished(1, "reward");
                rewardedVideoListener.onRewardedVideoClosed(true);
            }
            return true;
        }
    }
}
