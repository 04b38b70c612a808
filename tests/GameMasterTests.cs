/*
 * Tests the default GameMaster: level start, the timed interstitial, game over, pause and
 * settings, level complete, and leaving for other scenes. GameOver() sets the player to 3 hit
 * points and runs three frames, and these tests expect that to reach the game-over state. Results
 * are read from panel visibility, Time.timeScale, mute states, requested scene names and counts of
 * ad lines in the log.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameMasterTests : LevelTest
{
    static void GameOver()
    {
        Part<FPSPlayer>("Player").hitPoints = 3;
        Frames(3);
    }

    [Theory]
    [InlineData("True", true)]
    [InlineData("False", false)]
    public void LevelStartFollowsMusicHidesAdButtonsAndShowsHealth(string music, bool plays)
    {
        PlayerPrefs.SetString("MusicOn", music);
        Build();
        Frames(1);

        Assert.Equal(plays, Part<AudioSource>("GameMaster").isPlaying);
        Assert.True(Find("GamePlayPanel").activeSelf);
        Assert.False(Find("LoadingSplash").activeSelf);
        Assert.Equal(1, Count("AdsManager ShowApplovinBannerAtTop"));
        var pause = Find("PausePanel").transform;
        Assert.False(pause.FindChild("Ads1").gameObject.activeSelf);
        // With the ad buttons hidden, the layout sits at fixed offsets. On the pause panel Ads1 is
        // at x 180 and Image at 0, and the game-over Panel is at x 180.
        Assert.Equal(180, pause.FindChild("Ads1").localPosition.x);
        Assert.Equal(0, pause.FindChild("Image").localPosition.x);
        var complete = Find("LevelCompletPanel").transform.FindChild("Panel");
        Assert.False(complete.FindChild("Ads1").gameObject.activeSelf);
        Assert.True(complete.FindChild("Image (1)").gameObject.activeSelf);
        var over = Find("GameOverPanel").transform.FindChild("Panel");
        Assert.Equal(180, over.localPosition.x);
        Assert.False(Find("BannerBar").activeSelf);
        Assert.All(new[] { "Ads1", "Rate", "Image (1)" }, n => Assert.False(over.FindChild(n).gameObject.activeSelf));

        // 42.7 hit points give a fill of 0.427 and the text "42", so the fraction is dropped
        // rather than rounded.
        Part<FPSPlayer>("Player").hitPoints = 42.7f;
        Frames(1);
        Assert.Equal(0.427f, Part<Image>("HealthImage").fillAmount, 3);
        Assert.Equal("42", Part<Text>("HealthText").text);
    }

    [Fact]
    public void InterstitialShowsOnceEvery180Seconds()
    {
        Build();
        // After 170 one-second frames no interstitial has shown. By 360 seconds two have shown
        // with the placement string below, one per 180 seconds.
        Frames(170, 1);
        Assert.Equal(0, Count("showInteractionAD"));
        Frames(190, 1);
        Assert.Equal(2, Count("showInteractionAD(0, 插屏_游戏结算)"));
    }

    [Theory]
    [InlineData(0, 1)]
    [InlineData(1, 0)]
    public void GameOverFreezesMutesAndAsksForAdsOnce(int adsRemoved, int unityAds)
    {
        // adsRemoved 1 suppresses only the ShowUnityAdd line, and the interstitial still shows
        // once.
        PlayerPrefs.SetInt("adsRemoved", adsRemoved);
        Build();
        GameOver();
        Frames(5);

        Assert.True(Find("GameOverPanel").activeSelf);
        Assert.False(Find("GamePlayPanel").activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.True(AllMuted());
        Assert.Equal(1, Count("showInteractionAD"));
        Assert.Equal(unityAds, Count("AdsManager ShowUnityAdd"));
    }

    [Fact]
    public void PauseResumeAndSettings()
    {
        Build();
        Frames(1);
        Send("GameMaster", "PausedHere");
        Frames(1);
        Assert.True(Find("PausePanel").activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.True(AllMuted());

        ResumeThenSettings();
    }

    [Fact]
    public void ResumeLeavesOnlyThePauseScreen()
    {
        Build();
        GameOver();
        Send("GameMaster", "Resume");
        Frames(1);
        Assert.True(Find("GameOverPanel").activeSelf);
    }

    [Fact]
    public void GameOverResumeRestoresHealthPlaceAndSound()
    {
        Build();
        Find("StartPoint").transform.position = new Vector3(5, 0, 5);
        GameOver();
        // ClickHereToContinue restores timeScale but keeps the game-over panel. GameOverResume
        // then refills health to 100, moves the player to StartPoint and unmutes everything. A
        // later game over freezes time again.
        Send("GameMaster", "ClickHereToContinue");
        Frames(1);
        Assert.True(Find("GameOverPanel").activeSelf);
        Assert.Equal(1, Time.timeScale);

        Send("GameMaster", "GameOverResume");
        Frames(1);
        Assert.Equal(100, Part<FPSPlayer>("Player").hitPoints);
        Assert.Equal(5, Find("Player").transform.position.x);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Find("GamePlayPanel").activeSelf);
        Assert.True(NoneMuted());
        GameOver();
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void LevelCompleteShowsTwoSecondsAfterTheFinishAndNextPlaysOn()
    {
        Build();
        Frames(1);
        Send("GameMaster", "WaitFroWhile");
        Frames(110);
        Assert.True(Find("GamePlayPanel").activeSelf);
        Frames(15);
        Assert.True(Find("LevelCompletPanel").activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.True(AllMuted());
        // The ads come a few frames after the panel appears: one interstitial and one
        // ShowUnityAdd.
        Frames(5);
        Assert.Equal(1, Count("showInteractionAD"));
        Assert.Equal(1, Count("AdsManager ShowUnityAdd"));

        Send("GameMaster", "Next");
        Frames(1);
        Assert.True(Find("GamePlayPanel").activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.True(NoneMuted());
    }

    [Fact]
    public void RestartReloadsTheLevelWithListenersOn()
    {
        Build();
        // The listener is disabled first, so the check shows that Restart re-enables it while
        // requesting Level1.
        Part<AudioListener>("Player").enabled = false;
        Send("GameMaster", "PausedHere");
        Send("GameMaster", "Restart");
        Assert.Equal("Level1", Host.LoadRequested);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Part<AudioListener>("Player").enabled);
    }

    [Theory]
    [InlineData("MenuBack", "MainMenu")]
    [InlineData("OnGun", "Inventory")]
    public void LeavingLoadsFourSecondsLaterEvenFromGameOver(string button, string scene)
    {
        Build();
        GameOver();
        Send("GameMaster", button);
        // From game over, nothing is loaded at 230 frames (about 3.8 s) and the scene is requested
        // by 245. Only MenuBack also prints ShowUnityApplovin.
        Frames(230);
        Assert.Null(Host.LoadRequested);
        Frames(15);
        Assert.Equal(scene, Host.LoadRequested);
        Assert.Equal(button == "MenuBack" ? 1 : 0, Count("AdsManager ShowUnityApplovin"));
    }

    [Fact]
    public void OndeathAddsThirtyPoints()
    {
        Build();
        Send("GameMaster", "Ondeath");
        Assert.Equal(30, ScoreManager.Instance.score);
    }
}
