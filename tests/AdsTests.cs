using System.Threading;
using UnityEngine;
using Xunit;

public class AdsTests : LevelTest
{
    static void FramesUntilFetched()
    {
        for (int i = 0; i < 500 && Host.Running > 0; i++)
        {
            Thread.Sleep(10);
            Frames(1);
        }
    }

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
}
