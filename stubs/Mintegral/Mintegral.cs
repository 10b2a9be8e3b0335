// Stand-in for the Mintegral rewarded-video ad SDK (plain): no ad service is reached, so no video is
// ever ready, unless a test's own call makes one ready and then plays the viewer who closes it.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Mintegral
{
    static readonly HashSet<string> ready = new HashSet<string>();

    public static void initMTGSDK(string appId, string appKey) { Debug.LogFormat("[Mintegral] init {0}", appId); }
    public static void loadRewardedVideoPluginsForAdUnits(string[] unitIds) { }
    public static void requestRewardedVideo(string unitId) { Debug.LogFormat("[Mintegral] request {0}", unitId); }
    public static bool isVideoReadyToPlay(string unitId) { return ready.Contains(unitId); }
    public static void cleanAllVideoFileCache(string unitId) { }

    public static void showRewardedVideo(string unitId, string rewardId, string userId)
    {
        ready.Remove(unitId);
        Debug.LogFormat("[Mintegral] show {0} {1}", unitId, rewardId);
    }

    /// <summary>For a test only: a video for this unit is ready to play.</summary>
    public static void MakeVideoReady(string unitId) { ready.Add(unitId); }
}

public class MintegralManager
{
    public class MTGRewardData
    {
        public bool converted;
        public override string ToString() { return "converted=" + converted; }
    }

    public static event Action<MTGRewardData> onRewardedVideoClosedEvent;

    /// <summary>For a test only: the viewer closes the video, having watched it to the end or not.</summary>
    public static void CloseVideo(bool converted)
    {
        onRewardedVideoClosedEvent?.Invoke(new MTGRewardData { converted = converted });
    }
}
