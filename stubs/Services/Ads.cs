// Stands in for the ad network (Unity Ads): showing an ad (a rewarded video or an interstitial)
// prints it, and the ad reports that it finished on the next frame.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Show(string placementId, Action onFinished)
        {
            Debug.Log("[Ads] showing " + placementId);
            Engine.RunOnMainThread(() =>
            {
                Debug.Log("[Ads] " + placementId + " finished");
                onFinished?.Invoke();
            });
        }
    }
}
