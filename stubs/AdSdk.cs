// Stand-in for the ad SDK (MarReceive and SDK) and its ad network: nothing is sent anywhere; each
// call logs what the network would do and keeps a count or state that a test can read.
using UnityEngine;

public class MarReceive
{
    static MarReceive instance = new MarReceive();

    // Answers that the host or a test sets.
    public bool intersReady = true;
    public bool videoReady = true;
    public bool supportExit = false;
    public int exitCount;

    public static MarReceive GetInstance()
    {
        return instance;
    }

    public bool getIntersFlag()
    {
        return intersReady;
    }

    public bool getVideoFlag()
    {
        return videoReady;
    }

    public bool isSupportExit()
    {
        return supportExit;
    }

    public void Exit()
    {
        exitCount++;
        Debug.Log("ad SDK: exit");
        Application.Quit();
    }
}

public class SDK
{
    public static SDK instance = new SDK();

    public bool bannerShown;
    public int intersCount;
    public int videoCount;

    public void ShowBanner()
    {
        bannerShown = true;
        Debug.Log("ad SDK: banner shown");
    }

    public void HideBanner()
    {
        bannerShown = false;
        Debug.Log("ad SDK: banner hidden");
    }

    public void Inters()
    {
        intersCount++;
        Debug.Log("ad SDK: interstitial shown");
    }

    public void ShowVideo()
    {
        videoCount++;
        Debug.Log("ad SDK: reward video shown");
    }
}
