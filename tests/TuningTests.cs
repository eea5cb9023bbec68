/*
 * Checks live-tuning values: defaults when the cache is missing or unreadable, downloaded values
 * applied and cached, and failed downloads that leave the defaults and write no cache. A loopback
 * TCP listener is set as the WWW proxy and answers one connection with a canned reply. Starting
 * the GameManager makes the game fetch through that listener. The requests list records request
 * lines from the server task, and updates counts LiveTuneUpdated events. Dispose stops the
 * listener and unhooks the handler.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Robomodo.Util;
using UnityEngine;
using Xunit;

public class TuningTests : EngineTest
{
    /// <summary>
    /// Port 0 lets the system pick a free port, which Serve reads back after Start.
    /// </summary>
    private readonly TcpListener server = new TcpListener(IPAddress.Loopback, 0);
    /// <summary>
    /// Written from the server task, so additions are made under a lock.
    /// </summary>
    private readonly List<string> requests = new List<string>();
    private int updates;

    public override void Dispose()
    {
        server.Stop();
        LiveTuning.LiveTuneUpdated -= OnUpdated;
        base.Dispose();
    }

    private void OnUpdated()
    {
        updates++;
    }

    /// <summary>
    /// A loopback HTTP server, set as the web proxy, that answers each GET with the status and
    /// body.
    /// </summary>
    private void Serve(string status, byte[] body)
    {
        server.Start();
        WWW.proxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
        // Exactly one connection is accepted and answered; a second request would get no reply.
        Task.Run(() =>
        {
            using (TcpClient client = server.AcceptTcpClient())
            using (NetworkStream stream = client.GetStream())
            {
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                lock (requests)
                {
                    // The first line is the request line, for example "GET <url> HTTP/1.1", which
                    // the download test compares.
                    requests.Add(reader.ReadLine());
                }
                // Reads and drops the header lines up to the blank line that ends the request
                // head.
                while (reader.ReadLine() != "")
                {
                }
                // Content-Length and Connection: close let the client read exactly the body and
                // then finish the request.
                byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                stream.Write(head, 0, head.Length);
                stream.Write(body, 0, body.Length);
            }
        });
    }

    /// <summary>
    /// Serializes the JSON string through GameFormatter so the served body is encoded the same way
    /// the tests feed tuning data to the game.
    /// </summary>
    private static byte[] TuningFile(string json)
    {
        MemoryStream stream = new MemoryStream();
        new GameFormatter().Serialize(stream, json);
        return stream.ToArray();
    }

    /// <summary>
    /// Starts the game as the engine would and runs frames until the download has ended.
    /// </summary>
    private void StartGame()
    {
        // Subscribed before the GameManager starts so the update raised by the download is
        // counted.
        LiveTuning.LiveTuneUpdated += OnUpdated;
        Scenes.Add<GameManager>("GameManager").gameObject.SetActive(true);
        // frame == 0 forces at least one frame before Busy is checked; the 2000-frame cap with 5
        // ms sleeps makes a hung download fail instead of looping forever.
        for (int frame = 0; frame == 0 || EngineLoop.Busy; frame++)
        {
            Assert.True(frame < 2000, "the download did not end");
            Thread.Sleep(5);
            EngineLoop.Frame();
        }
    }

    /// <summary>
    /// Deserializing into a fresh instance is expected to change the static value, which the assert
    /// confirms.
    /// </summary>
    private static void SetRespinCost(long cost)
    {
        LiveTuning values = new LiveTuning();
        Serializable.Deserialize(new Dictionary<string, object> { { "LT_COST_SPIN_RESPIN", cost } }, ref values);
        Assert.Equal(cost, LiveTuning.LT_COST_SPIN_RESPIN);
    }

    [Theory]
    [InlineData(null)]
    [InlineData("not a tuning cache")]
    public void NoCacheOrAnUnreadableOneGivesTheDefaults(string cache)
    {
        if (cache != null)
        {
            File.WriteAllText(Path.Combine(Application.persistentDataPath, "LT"), cache);
        }
        // Setting 80 first means reading 50 after start proves the defaults were applied again.
        SetRespinCost(80);

        Scenes.Add<GameManager>("GameManager").gameObject.SetActive(true);

        Assert.Equal(50, LiveTuning.LT_COST_SPIN_RESPIN);
        Assert.Equal(new[] { 0, 75, 150, 375, 750 }, LiveTuning.LT_COST_SPIN_UPGRADE);
    }

    [Fact]
    public void DownloadChangesTheValuesAndCachesThemForTheNextStart()
    {
        Serve("200 OK", TuningFile("{\"LT_VERSION\": \"2.0.0\", \"LT_COST_SPIN_RESPIN\": 80, \"LT_COST_SPIN_UPGRADE\": [0, 60, 120], \"LT_COINS_EARNED_DISTANCE_PERCENT\": 0.02, \"LT_GIFT_REQUEST_DELAY\": 7200}"));

        StartGame();

        Assert.Equal(1, updates);
        Assert.Equal("GET http://tuning.example/jumpgames/hgames/catchingfire-sandbox/LT HTTP/1.1", Assert.Single(requests));
        Assert.Equal(80, LiveTuning.LT_COST_SPIN_RESPIN);
        // Resetting to defaults and then loading the cache shows the values below come from the
        // cache file written by the download.
        LiveTuning.SetDefaultValues();
        LiveTuning.LoadCachedData();
        Assert.Equal("2.0.0", LiveTuning.LT_VERSION);
        Assert.Equal(80, LiveTuning.LT_COST_SPIN_RESPIN);
        Assert.Equal(new[] { 0, 60, 120 }, LiveTuning.LT_COST_SPIN_UPGRADE);
        Assert.Equal(0.02f, LiveTuning.LT_COINS_EARNED_DISTANCE_PERCENT);
        Assert.Equal(7200.0, LiveTuning.LT_GIFT_REQUEST_DELAY);
        // LT_COST_SPIN_UPGRADE_MP is not in the served JSON, so it keeps its default.
        Assert.Equal(new[] { 0, 50, 100, 250, 500 }, LiveTuning.LT_COST_SPIN_UPGRADE_MP);
    }

    [Theory]
    [InlineData("404 Not Found", null)]
    [InlineData("200 OK", null)]
    [InlineData("200 OK", "{\"LT_COST_SPIN_RESPIN\": \"eighty\"}")]
    public void FailedDownloadKeepsTheValuesAndWritesNoCache(string status, string json)
    {
        // Three failures are covered: a 404, a 200 with an empty body, and a body whose respin
        // cost is a string rather than a number.
        Serve(status, json == null ? new byte[0] : TuningFile(json));

        StartGame();

        Assert.Single(requests);
        Assert.Equal(0, updates);
        Assert.Equal(50, LiveTuning.LT_COST_SPIN_RESPIN);
        // No "LT" cache file may be written when the download fails.
        Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "LT")));
    }
}
