// The start: does the engine's part for the scripts in src/, with the engine stand-in from stubs/.
using System;
using UnityEngine;
using UnityEngine.UI;
using Ad;

class Program
{
    /// <summary>
    /// Each label gets its own GameObject, so the four Text components never share an object.
    /// </summary>
    static Text MakeText(string _name)
    {
        return new GameObject(_name).AddComponent<Text>();
    }

    static void Main()
    {
        // The Achievement's four Text fields are filled before any frame runs, since the tests
        // show NumText is written from Num on a frame.
        PlayerTest player = new GameObject("Player").AddComponent<PlayerTest>();
        Achievement achievement = new GameObject("Achievement").AddComponent<Achievement>();
        achievement.NumText = MakeText("NumText");
        achievement.NameText = MakeText("NameText");
        achievement.CoinText = MakeText("CoinText");
        achievement.MultipleText = MakeText("MultipleText");
        achievement.Num = 1;
        AdsSystem ads = AdsSystem.GetInstance();

        // The axis stays held through all five frames and is released afterwards, so the printed
        // position reflects exactly five frames of movement.
        Input.SetAxis("Horizontal", 1);
        for (int i = 0; i < 5; i++)
            Engine.Frame();
        Input.SetAxis("Horizontal", 0);
        Vector3 position = player.transform.position;
        Console.WriteLine("player position after 5 frames: ({0}, {1}, {2})", position.x, position.y, position.z);

        achievement.SetTextValue("First step", "100 coins", "x2");
        Console.WriteLine("achievement: {0} | {1} | {2} | {3}", achievement.NumText.text, achievement.NameText.text,
            achievement.CoinText.text, achievement.MultipleText.text);

        ads.OnBannerClick(true);
        ads.OnBannerClick(false);
        ads.ShowInter();
        // The listener is added before ShowVideo so that VideoSuccess reaches it as well as the
        // video callback.
        EventManager.Instance.AddEventListener(AdsSystem.VIDEO_INFO, delegate (string _result) { Console.WriteLine("VIDEO_INFO listener got " + _result); });
        ads.ShowVideo(delegate (string _result) { Console.WriteLine("video callback got " + _result); });
        ads.VideoSuccess();
        ads.GameOver();

        // Escape is handled on a frame, so frames keep running until a quit is requested; with
        // exit unsupported, the tests show the request is made without the SDK's Exit.
        Input.PressKey(KeyCode.Escape);
        while (!Application.quitAsked)
            Engine.Frame();
        Console.WriteLine("quit asked: the game ends");
    }
}
