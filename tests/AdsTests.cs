using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class AdsTests : LevelTest
{
    /// <summary>Answers one proxied request on 127.0.0.1 with the given switch file.</summary>
    static void Serve(string reply)
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        Task.Run(() =>
        {
            using (var client = listener.AcceptTcpClient())
            {
                var stream = client.GetStream();
                var request = new StreamReader(stream);
                while (request.ReadLine() != "")
                {
                }
                var body = Encoding.UTF8.GetBytes("HTTP/1.0 200 OK\r\nContent-Length: " + reply.Length + "\r\n\r\n" + reply);
                stream.Write(body, 0, body.Length);
            }
            listener.Stop();
        });
    }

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
        if (reply != null)
        {
            Serve(reply);
        }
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
