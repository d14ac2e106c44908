using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in, PlayerPrefs and AdsSystem's instance are static: no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScriptTests
{
    public ScriptTests()
    {
        Engine.Reset();
    }

    static Text MakeText(string _name)
    {
        return new GameObject(_name).AddComponent<Text>();
    }

    [Fact]
    public void AchievementShowsItsTextsAndNumAfterFirstFrame()
    {
        Achievement achievement = new GameObject("Achievement").AddComponent<Achievement>();
        achievement.NumText = MakeText("NumText");
        achievement.NameText = MakeText("NameText");
        achievement.CoinText = MakeText("CoinText");
        achievement.MultipleText = MakeText("MultipleText");
        achievement.Num = 7;

        // Without a third value the multiplier label reads x1.
        achievement.SetTextValue("Runner", "50");
        Assert.Equal(new[] { "Runner", "50", "x1" }, new[] { achievement.NameText.text, achievement.CoinText.text, achievement.MultipleText.text });
        achievement.SetTextValue("Runner", "50", "x3");
        Assert.Equal("x3", achievement.MultipleText.text);

        // NumText is only written from Num when a frame runs.
        Engine.Frame();
        Assert.Equal("7", achievement.NumText.text);
    }

    [Fact]
    public void PlayerMovesWithHeldAxesInOneFrame()
    {
        PlayerTest player = new GameObject("Player").AddComponent<PlayerTest>();
        Input.SetAxis("Horizontal", 1);
        Input.SetAxis("Vertical", -0.5f);

        Engine.Frame();
        Vector3 position = player.transform.position;
        // At 20 units a second, 0.4 on x means a default frame of 0.02 s; Vertical at -0.5 gives
        // -0.2, and z is untouched.
        Assert.Equal(0.4f, position.x, 5);
        Assert.Equal(-0.2f, position.y, 5);
        Assert.Equal(0f, position.z);

        // At 10 frames a second a frame moves the player five times as far: speed is 20 units a second.
        Time.deltaTime = 0.1f;
        Engine.Frame();
        // 2.4 is the 0.4 from the first frame plus 20 × 0.1 = 2 from this one.
        Assert.Equal(2.4f, player.transform.position.x, 5);
    }
}
