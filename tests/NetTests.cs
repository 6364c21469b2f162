/*
 * Tests HTTP and ResourceManager against real local sockets while running engine frames. The login
 * test sends a LoginRequest through HTTP.Send to a local game server and checks both the reply and
 * the server's player record. The unreachable test shows a failed request still calls back, with
 * only error set. The sprite tests run an HttpListener that serves a PNG for .png paths and text
 * otherwise. They check that LoadSprite caches by url, answers two requests made before the first
 * finishes, and gives the 8x8 error texture for a non-image. They also check that GetSprite finds
 * atlas sprites by exact name only after loading ends. RunUntil limits each wait to ten seconds of
 * wall-clock time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Net;
using UnityEngine;
using UnityEngine.U2D;
using Xunit;

// Job 18: server calls through HTTP. Job 22: atlas sprites by name and remote images.
public class NetTests
{
    // A 3x2 red PNG.
    static readonly byte[] Png = Convert.FromBase64String(
        "iVBORw0KGgoAAAANSUhEUgAAAAMAAAACCAIAAAASFvFNAAAAEElEQVR4nGP4z8AAQQxwFgBB0gX7h/C5SAAAAABJRU5ErkJggg==");

    [Fact]
    public void LoginRoundTripReachesTheGameServer()
    {
        StandIn.Reset();
        // Disposed at the end of the test by the using declaration.
        using var server = new StandIns.GameServer();
        var http = new GameObject("HTTP").AddComponent<HTTP>();
        http.url = server.Url;
        LoginResponse reply = null;
        // The reply comes through the callback, so frames are run below until it is set.
        HTTP.Instance.Send<LoginResponse>(RPC.RPCLogin,
            new LoginRequest { id = "p-1", nickName = "Ann", avatarUrl = "http://img/a.png" }, r => reply = r);
        RunUntil(() => reply != null);
        Assert.Equal(("p-1", null), (reply.id, reply.error));
        // The server's players map is read under its lock, keyed by the id sent.
        lock (server.players) Assert.Equal(("Ann", "http://img/a.png"), server.players["p-1"]);
    }

    [Fact]
    public void NothingListeningGivesAReplyWithOnlyTheError()
    {
        StandIn.Reset();
        var http = new GameObject("HTTP").AddComponent<HTTP>();
        // The port is free when probed and nothing binds it, so the request fails to connect.
        http.url = "http://127.0.0.1:" + FreePort() + "/";
        LoginResponse reply = null;
        http.Send<LoginResponse>(RPC.RPCLogin, new LoginRequest { id = "p-1" }, r => reply = r);
        RunUntil(() => reply != null);
        Assert.False(string.IsNullOrEmpty(reply.error));
        Assert.Null(reply.id);
    }

    [Fact]
    public void LoadSpriteDownloadsOnceThenAnswersFromTheCache()
    {
        StandIn.Reset();
        int requests = 0;
        string url = "http://127.0.0.1:" + FreePort() + "/";
        using var listener = new HttpListener();
        listener.Prefixes.Add(url);
        listener.Start();
        Task.Run(async () =>
        {
            try
            {
                while (true)
                {
                    var context = await listener.GetContextAsync();
                    // Counted with Interlocked because this loop runs on a pool thread while the
                    // test thread reads the count.
                    Interlocked.Increment(ref requests);
                    // Only paths ending in .png get the image; any other path gets a text body.
                    var body = context.Request.Url.AbsolutePath.EndsWith(".png") ? Png : System.Text.Encoding.UTF8.GetBytes("not an image");
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }
            catch (Exception) { } // the listener was closed
        });
        // No atlases are needed for remote sprites.
        var resources = NewResourceManager();
        Sprite first = null, second = null;
        resources.LoadSprite(url + "red.png", s => first = s);
        RunUntil(() => first != null);
        Assert.Equal((3, 2), (first.texture.width, first.texture.height));
        // The sprite's rect spans the whole downloaded texture.
        Assert.Equal((3f, 2f), (first.rect.width, first.rect.height));

        resources.LoadSprite(url + "red.png", s => second = s);
        // Same without running a frame shows the cached sprite is handed back at once, and the
        // count of 1 shows no second download.
        Assert.Same(first, second);
        Assert.Equal(1, requests);

        // Two requests for one url before it is cached both get their sprite.
        Sprite blue1 = null, blue2 = null;
        resources.LoadSprite(url + "blue.png", s => blue1 = s);
        resources.LoadSprite(url + "blue.png", s => blue2 = s);
        RunUntil(() => blue1 != null && blue2 != null);
        Assert.Equal(3, blue2.texture.width);

        // A body that is not an image gives the engine's 8x8 error texture.
        Sprite text = null;
        resources.LoadSprite(url + "note.txt", s => text = s);
        RunUntil(() => text != null);
        Assert.Equal((8, 8), (text.texture.width, text.texture.height));
    }

    [Fact]
    public void GetSpriteFindsAtlasSpritesByNameOnceLoaded()
    {
        StandIn.Reset();
        var atlas = new SpriteAtlas();
        atlas.sprites.Add(new Sprite { name = "coin" });
        atlas.sprites.Add(new Sprite { name = "star" });
        var resources = NewResourceManager(atlas);
        // Before loading completes, even a name present in the atlas gives null.
        Assert.Null(resources.GetSprite("coin"));
        RunUntil(() => resources.loadPercent >= 1);
        Assert.Equal(("coin", "star"), (resources.GetSprite("coin")?.name, resources.GetSprite("star")?.name));
        // Names must match exactly; a "(Clone)" suffix is not stripped.
        Assert.Null(resources.GetSprite("coin(Clone)"));
    }

    /// <summary>As the scene holds it: the configs are set before Awake.</summary>
    static ResourceManager NewResourceManager(params SpriteAtlas[] atlases)
    {
        var go = new GameObject("ResourceManager");
        // Inactive, so AddComponent defers Awake until activation, after the private config fields
        // below are set.
        go.SetActive(false);
        var resources = go.AddComponent<ResourceManager>();
        var atlasConfig = ScriptableObject.CreateInstance<AtlasConfig>();
        atlasConfig.atlas = new List<SpriteAtlas>(atlases);
        var prefabConfig = ScriptableObject.CreateInstance<PrefabConfig>();
        // An empty prefab list, so Awake has a config to read but nothing to load.
        prefabConfig.prefabList = new List<GameObject>();
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
        typeof(ResourceManager).GetField("atlasConfig", flags).SetValue(resources, atlasConfig);
        typeof(ResourceManager).GetField("prefabConfig", flags).SetValue(resources, prefabConfig);
        // Activation runs Awake with both configs in place.
        go.SetActive(true);
        return resources;
    }

    static int FreePort()
    {
        // Port 0 lets the operating system choose a free port, which is read and then released for
        // the test to use.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    static void RunUntil(Func<bool> done)
    {
        var clock = Stopwatch.StartNew();
        while (!done())
        {
            // Fails the test after ten seconds; the short sleep gives the listener and socket
            // threads time between frames.
            Assert.True(clock.Elapsed < TimeSpan.FromSeconds(10), "timed out");
            StandIn.RunFrame();
            Thread.Sleep(5);
        }
    }
}
