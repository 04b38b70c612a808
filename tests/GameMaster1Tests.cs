/*
 * Tests the timed level built with the GameMaster1 manager: its countdown, pause and finish
 * panels, scene loads and environment unlocks. Unlike the default manager, its pause and finish
 * screens set timeScale to 0.2 instead of 0.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameMaster1Tests : LevelTest
{
    [Fact]
    public void TimedPlayCountsDownAndPauseShowsTheScore()
    {
        PlayerPrefs.SetString("MusicOn", "True");
        Build("GameMaster1");
        Assert.True(Part<AudioSource>("GameMaster").isPlaying);
        // Sixty one-second frames take the timer display to 15:40.
        Frames(60, 1);
        Assert.Equal("15:40", Part<Text>("TimerText").text);
        Assert.Equal("100", Part<Text>("DamageText").text);

        ScoreManager.Instance.AddScore(20);
        Send("GameMaster", "PausedHere");
        Frames(1);
        Assert.True(Find("PausePanel").activeSelf);
        Assert.Equal(0.2f, Time.timeScale);
        Assert.True(AllMuted());
        Assert.Equal("20", Part<Text>("ScoreText").text);

        ResumeThenSettings();
    }

    [Theory]
    [InlineData("WaitFroWhile", "LevelCompletPanel", 1)]
    [InlineData("WaitFroWhileOver", "GameOverPanel", 0)]
    public void FinishShowsItsPanelTwoSecondsLaterAndUnlocksTheNextLevel(string finish, string panel, int unlocked)
    {
        Build("GameMaster1");
        Frames(1);
        Send("GameMaster", finish);
        // The panel is still hidden at 110 frames (about 1.8 s) and shown by 125 (about 2.1 s).
        // Unmuting afterwards holds for the next frame, so the mute is not applied again each
        // frame.
        Frames(110);
        Assert.True(Find("GamePlayPanel").activeSelf);
        Frames(15);
        Assert.True(Find(panel).activeSelf);
        Assert.Equal(0.2f, Time.timeScale);
        Assert.True(AllMuted());
        Part<AudioSource>("GameMaster").mute = false;
        Frames(1);
        Assert.False(Part<AudioSource>("GameMaster").mute);
        // A completed level sets ML2 to 1, and game over leaves it at 0.
        Assert.Equal(unlocked, PlayerPrefs.GetInt("ML2"));
    }

    [Theory]
    [InlineData("Restart", "1")]
    [InlineData("Next", "1")]
    [InlineData("MenuBack", "MainMenu")]
    public void LeavingLoadsItsScene(string button, string scene)
    {
        Build("GameMaster1");
        Send("GameMaster", "PausedHere");
        Send("GameMaster", button);
        Assert.Equal(scene, Host.LoadRequested);
        // Each button restores timeScale from 0.2 to 1. Restart and Next both request scene "1".
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ContinueRunsTime()
    {
        Build("GameMaster1");
        Send("GameMaster", "PausedHere");
        Send("GameMaster", "Continue");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void EnvironmentUnlocksOnceItsLevelIsFinished()
    {
        Build("GameMaster1");
        Frames(1);
        Assert.True(Find("JungleLocked").activeSelf);
        Assert.False(Find("JungleUnlocked").activeSelf);

        Send("GameMaster", "WaitFroWhile");
        // Finishing this level unlocks Jungle, and Mount stays locked.
        Frames(130);
        Assert.False(Find("JungleLocked").activeSelf);
        Assert.True(Find("JungleUnlocked").activeSelf);
        Assert.True(Find("MountLocked").activeSelf);
        Assert.False(Find("MountUnlocked").activeSelf);
    }
}
