/*
 * Tests the ad and cross-promotion scripts. Each test builds the level, runs frames or sends
 * messages, and then counts lines in the captured log or reads the static YAdsController flags and
 * PlayerPrefs. The switch tests set SwitchReply before Build, so the loopback proxy in LevelTest
 * answers the ad download with that body, or with a 404 when it is null.
 */
using System.Threading;
using UnityEngine;
using Xunit;

public class AdsTests : LevelTest
{
    /// <summary>
    /// Sleeps 10 ms before each of up to 500 frames, so the background download has real time to
    /// finish. The loop stops early once Host.Running reaches zero.
    /// </summary>
    static void FramesUntilFetched()
    {
        for (int i = 0; i < 500 && Host.Running > 0; i++)
        {
            Thread.Sleep(10);
            Frames(1);
        }
    }

    /// <summary>
    /// "2,1" closes inserts and keeps video, and "1,2" does the reverse. A null reply (a 404)
    /// leaves both flags at the true that the LevelTest constructor sets.
    /// </summary>
    [Theory]
    [InlineData("2,1", false, true)]
    [InlineData("1,2", true, false)]
    [InlineData(null, true, true)]
    public void SwitchFileTurnsAdsOff(string reply, bool insert, bool video)
    {
        SwitchReply = reply;
        Build();
        Frames(1);
        Assert.True(Find("UnityCallback").dontDestroyOnLoad);
        FramesUntilFetched();

        Assert.Equal(0, Host.Running);
        Assert.Equal(insert, YAdsController.isInsertOpen);
        Assert.Equal(video, YAdsController.isVideoOpen);
        YAdsController.ShowInsert(0, "i");
        YAdsController.ShowVideo(1, "v");
        Assert.Equal(insert ? 0 : 1, Count("insert is close"));
        Assert.Equal(insert ? 1 : 0, Count("showInteractionAD(0, i)"));
        Assert.Equal(video ? 1 : 0, Count("showRewardVideo(1, v)"));
    }

    [Fact]
    public void AdCallsReachTheActivity()
    {
        Build();
        Frames(1);
        YAdsController.ShowInsert(0, "i");
        YAdsController.ShowVideo(1, "v");
        YAdsController.showBannerAD("top");
        // The second show finds the banner open, so it logs BannerIsOpen and does not reach the
        // activity. After closeBannerAD the third show goes through, which gives a count of 2.
        YAdsController.showBannerAD("top");
        YAdsController.closeBannerAD();
        YAdsController.showBannerAD("top");
        YAdsController.ShowToast("hi");
        YAdsController.Exit();

        Assert.Equal(1, Count("currentActivity.showInteractionAD(0, i)"));
        Assert.Equal(1, Count("currentActivity.showRewardVideo(1, v)"));
        Assert.Equal(2, Count("currentActivity.showBannerAD(top)"));
        Assert.Equal(1, Count("BannerIsOpen"));
        Assert.Equal(1, Count("currentActivity.closeBannerAD()"));
        Assert.Equal(1, Count("currentActivity.ShowToast(hi)"));
        Assert.Equal(1, Count("currentActivity.logout()"));

        // Build does not clear the log, so the counts keep running. The rebuilt level accepts one
        // more show, which raises the total to 3.
        Build();
        Frames(1);
        YAdsController.showBannerAD("top");
        Assert.Equal(3, Count("currentActivity.showBannerAD(top)"));
    }

    [Theory]
    [InlineData("success", 1)]
    [InlineData("fail", 0)]
    public void RewardedVideoCallbackLogsOnlySuccess(string message, int logged)
    {
        Build();
        Send("UnityCallback", "RoleRevival", message);
        Assert.Equal(logged, Count("激励视频成功"));
    }

    [Fact]
    public void LevelAdRequestsArePrintedAndGrantNothing()
    {
        Build();
        Frames(1);
        Part<FPSPlayer>("Player").hitPoints = 3;
        Frames(2);
        Send("GameMaster", "MenuBack");
        Assert.Equal(1, Count("AdsManager ShowApplovinBannerAtTop"));
        Assert.Equal(1, Count("AdsManager ShowUnityAdd"));
        Assert.Equal(1, Count("AdsManager ShowUnityApplovin"));
        Assert.Equal(0, PlayerPrefs.GetInt("adsRemoved"));
    }

    static bool[] Shown()
    {
        return new[] { Find("Promo1").activeSelf, Find("Promo2").activeSelf, Find("Promo3").activeSelf };
    }

    [Fact]
    public void CrossPromoShowsTheStoredEntryAndSlidesOn()
    {
        // CrossEnable 1 is the stored index, so Promo2 shows first. Each Slide moves one entry on
        // and wraps from the third back to the first, and it writes the new index back, which is 0
        // after two slides. DownloadGame then opens the URL and advances to index 1.
        PlayerPrefs.SetInt("CrossEnable", 1);
        Build();
        Assert.Equal(new[] { false, true, false }, Shown());
        Send("CrossPromo", "Slide");
        Assert.Equal(new[] { false, false, true }, Shown());
        Send("CrossPromo", "Slide");
        Assert.Equal(new[] { true, false, false }, Shown());
        Assert.Equal(0, PlayerPrefs.GetInt("CrossEnable"));

        Send("CrossPromo", "DownloadGame", "https://example.org/game");
        Assert.Equal(new[] { false, true, false }, Shown());
        Assert.Contains("Application.OpenURL https://example.org/game", Log);
    }

    [Fact]
    public void CrossPromoPastTheEndLeavesEveryEntry()
    {
        // Index 3 is past the three entries, so none of them is hidden.
        PlayerPrefs.SetInt("CrossEnable", 3);
        Build();
        Assert.Equal(new[] { true, true, true }, Shown());
    }
}
