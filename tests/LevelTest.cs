using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the example's own scene on a cleared engine and drives it as the example does: frames
/// and SendMessage. The log is what the scripts and the stand-ins print.
/// </summary>
public abstract class LevelTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter log = new StringWriter();

    /// <summary>The switch file that YAdsController's download gets; with none it gets a 404.</summary>
    protected static string SwitchReply;

    /// <summary>
    /// Every download goes through a proxy on 127.0.0.1 that the tests run, so none leaves this
    /// machine; it answers each request with SwitchReply.
    /// </summary>
    static LevelTest()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        Task.Run(() =>
        {
            while (true)
            {
                using (var client = listener.AcceptTcpClient())
                {
                    var stream = client.GetStream();
                    var request = new StreamReader(stream);
                    while (!string.IsNullOrEmpty(request.ReadLine()))
                    {
                    }
                    string reply = SwitchReply;
                    var answer = Encoding.UTF8.GetBytes(reply == null ? "HTTP/1.0 404 Not Found\r\nContent-Length: 0\r\n\r\n" : "HTTP/1.0 200 OK\r\nContent-Length: " + reply.Length + "\r\n\r\n" + reply);
                    stream.Write(answer, 0, answer.Length);
                }
            }
        });
    }

    protected LevelTest()
    {
        Host.Reset();
        YAdsController.isInsertOpen = true;
        YAdsController.isVideoOpen = true;
        SwitchReply = null;
        Console.SetOut(log);
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    protected string Log { get { return log.ToString(); } }

    protected int Count(string text)
    {
        return Log.Split(text).Length - 1;
    }

    protected static void Build(string manager = "GameMaster")
    {
        Level.Build(manager);
    }

    protected static void Frames(int count, float seconds = 1 / 60f)
    {
        for (int i = 0; i < count; i++)
        {
            Host.Frame(seconds);
        }
    }

    protected static GameObject Find(string name)
    {
        return Host.Objects.First(o => o.name == name);
    }

    protected static T Part<T>(string name)
    {
        return Find(name).GetComponent<T>();
    }

    protected static void Send(string name, string method, object value = null)
    {
        Find(name).SendMessage(method, value);
    }

    protected static bool AllMuted()
    {
        return UnityEngine.Object.FindObjectsOfType<AudioSource>().All(s => s.mute);
    }

    protected static bool NoneMuted()
    {
        return UnityEngine.Object.FindObjectsOfType<AudioSource>().All(s => !s.mute);
    }

    /// <summary>Resume from pause plays on with sound; SettingClicked freezes and mutes, SettingBackClicked undoes both.</summary>
    protected static void ResumeThenSettings()
    {
        Send("GameMaster", "Resume");
        Frames(1);
        Assert.True(Find("GamePlayPanel").activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.True(NoneMuted());
        Send("GameMaster", "SettingClicked");
        Assert.Equal(0, Time.timeScale);
        Assert.True(AllMuted());
        Send("GameMaster", "SettingBackClicked");
        Assert.Equal(1, Time.timeScale);
        Assert.True(NoneMuted());
    }

    protected static void Move(string name, float z)
    {
        Find(name).transform.position = new Vector3(0, 0, z);
    }

}
