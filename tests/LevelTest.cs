using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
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

    protected LevelTest()
    {
        Host.Reset();
        YAdsController.isInsertOpen = true;
        YAdsController.isVideoOpen = true;
        // The switch download goes to a closed port on this machine unless a test serves it.
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ClosedPort());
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

    protected static void Move(string name, float z)
    {
        Find(name).transform.position = new Vector3(0, 0, z);
    }

    protected static int ClosedPort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }
}
