using System;
using System.Collections.Generic;
using System.IO;
using Ad;
using UnityEngine;
using Xunit;

public class AdsSystemTests
{
    StringWriter log = new StringWriter();
    MarReceive sdkAnswers = MarReceive.GetInstance();

    public AdsSystemTests()
    {
        Engine.Reset();
        Console.SetOut(log);
        sdkAnswers.intersReady = true;
        sdkAnswers.videoReady = true;
        sdkAnswers.supportExit = false;
        sdkAnswers.exitCount = 0;
        SDK.instance = new SDK();
    }

    [Fact]
    public void GetInstanceFindsOrMakesOneAndDestroyForgetsIt()
    {
        AdsSystem made = AdsSystem.GetInstance();
        Assert.Equal("AdsSystem", made.gameObject.name);
        Assert.Same(made, AdsSystem.GetInstance());

        // Destroying the object stores 0 under switch_terrain; reading it with a fallback of -1
        // proves that the write happened.
        GameObject.Destroy(made.gameObject);
        Assert.Equal(0, PlayerPrefs.GetInt("switch_terrain", -1));
        // An AdsSystem added under another name is found by GetInstance rather than replaced.
        AdsSystem inScene = new GameObject("Ads").AddComponent<AdsSystem>();
        Assert.Same(inScene, AdsSystem.GetInstance());
    }

    [Fact]
    public void FirstFrameInitsOnlyWhileOpen()
    {
        // A closed instance skips InitAds on its first frame, while the newly added component
        // inits on the next one.
        AdsSystem.GetInstance().IsOpen = false;
        Engine.Frame();
        Assert.DoesNotContain("InitAds...", log.ToString());

        new GameObject("Ads").AddComponent<AdsSystem>();
        Engine.Frame();
        Assert.Contains("InitAds...", log.ToString());
    }

    [Fact]
    public void EscapeExitsThroughSdkWhenSupportedElseQuits()
    {
        AdsSystem.GetInstance();
        Input.PressKey(KeyCode.Escape);
        Engine.Frame();
        Assert.True(Application.quitAsked);
        Assert.Equal(0, sdkAnswers.exitCount);

        sdkAnswers.supportExit = true;
        Input.PressKey(KeyCode.Escape);
        Engine.Frame();
        Assert.Equal(1, sdkAnswers.exitCount);
    }

    [Fact]
    public void BannerFollowsClick()
    {
        AdsSystem.GetInstance().OnBannerClick(true);
        Assert.True(SDK.instance.bannerShown);
        AdsSystem.GetInstance().OnBannerClick(false);
        Assert.False(SDK.instance.bannerShown);
    }

    // The rules that ShowInter() and ShowVideo() share: open, not blocked by a stored 1, and ready,
    // with a failed try setting the stored flag back to -1.
    void CheckShowRules(Action _show, Func<int> _shown, Action<int> _setFlag, Func<int> _getFlag, Action<bool> _setReady)
    {
        // Trace: the first show counts 1; a stored 1 blocks the next; with the flag at 0 but the
        // SDK not ready, the try fails and resets the flag to -1; ready but closed does nothing.
        // The count still reading 1 at the end proves all three calls were blocked.
        _show();
        Assert.Equal(1, _shown());

        _setFlag(1);
        _show();
        _setFlag(0);
        _setReady(false);
        _show();
        Assert.Equal(-1, _getFlag());
        _setReady(true);
        AdsSystem.GetInstance().IsOpen = false;
        _show();
        Assert.Equal(1, _shown());
    }

    [Fact]
    public void InterShowsOnlyWhenOpenUnblockedAndReady()
    {
        AdsSystem ads = AdsSystem.GetInstance();
        CheckShowRules(() => ads.ShowInter(), () => SDK.instance.intersCount, ads.SetInterFlag, ads.GetInterFlag,
            _ready => sdkAnswers.intersReady = _ready);
    }

    [Fact]
    public void VideoWithoutCallbackShowsOnlyWhenOpenUnblockedAndReady()
    {
        AdsSystem ads = AdsSystem.GetInstance();
        CheckShowRules(ads.ShowVideo, () => SDK.instance.videoCount, ads.SetVideoFlag, ads.GetVideoFlag,
            _ready => sdkAnswers.videoReady = _ready);
    }

    [Fact]
    public void FlagsAnswerSdkOnlyWhileOpen()
    {
        AdsSystem ads = AdsSystem.GetInstance();
        // Both flags start at -1 and IsRateFlag at false; while open, IsInterFlag and IsVideoFlag
        // echo the SDK's readiness, and closing forces both to false.
        Assert.Equal(new[] { -1, -1 }, new[] { ads.GetInterFlag(), ads.GetVideoFlag() });
        Assert.False(ads.IsRateFlag);
        sdkAnswers.videoReady = false;
        Assert.Equal(new[] { true, false }, new[] { ads.IsInterFlag, ads.IsVideoFlag });
        sdkAnswers.videoReady = true;
        ads.IsOpen = false;
        Assert.Equal(new[] { false, false }, new[] { ads.IsInterFlag, ads.IsVideoFlag });
    }

    [Fact]
    public void GameOverCountsDeaths()
    {
        AdsSystem.GetInstance().GameOver();
        AdsSystem.GetInstance().GameOver();
        // Each call prints the next death number on its own line, starting at 1.
        Assert.Contains("dead count :1" + Environment.NewLine + "dead count :2", log.ToString());
    }

    [Fact]
    public void TimeStampCountsSecondsSince1997()
    {
        // The five-second margin covers the time between this reading and the one inside
        // GetTimeStampSeconds.
        double expected = (DateTime.Now - new DateTime(1997, 1, 1)).TotalSeconds;
        Assert.InRange(double.Parse(AdsSystem.GetInstance().GetTimeStampSeconds()), expected - 5, expected + 5);
    }

    [Fact]
    public void VideoResultReachesCallbackOnceAndListenerEachTime()
    {
        AdsSystem ads = AdsSystem.GetInstance();
        List<string> heard = new List<string>();
        List<string> called = new List<string>();
        EventManager.Instance.AddEventListener(AdsSystem.VIDEO_INFO, heard.Add);

        ads.ShowVideo(called.Add);
        Assert.Equal(1, SDK.instance.videoCount);
        // With two successes the listener hears both, but the callback hears only the first
        // because it is used once; the next ShowVideo registers it again for the failure.
        ads.VideoSuccess();
        ads.VideoSuccess();
        ads.ShowVideo(called.Add);
        ads.VideoFail();
        Assert.Equal(new[] { "SUCCEED", "SUCCEED", "FAILURE" }, heard);
        Assert.Equal(new[] { "SUCCEED", "FAILURE" }, called);

        // On the Windows editor ShowVideo does not reach the SDK, so the count stays at the 2 from
        // the two earlier shows.
        Application.platform = RuntimePlatform.WindowsEditor;
        ads.ShowVideo(called.Add);
        Assert.Equal(2, SDK.instance.videoCount);
    }
}
