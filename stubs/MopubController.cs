// Stand-in for the MoPub ad network's controller: reports each ad request; a video is always ready, and its result comes back only as the native side's FinishedPlayingMovieAd message (the host's send).
using UnityEngine;

public class MopubController : SingletonMonoBehaviour<MopubController>
{
    public void ShowInterstitial()
    {
        EngineLoop.Report("Mopub ShowInterstitial");
    }

    public void ShowRewardVideo()
    {
        EngineLoop.Report("Mopub ShowRewardVideo");
    }

    public bool CheckCanShowVideo()
    {
        return true;
    }
}
