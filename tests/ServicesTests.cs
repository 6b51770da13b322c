/*
 * Checks the ad, leaderboard and app-offer services as the game reaches them. This covers banner
 * and interstitial handling by AdSDK through SDKProxyNew across launches, the no-ads switch, score
 * updates sent only for one-player wins and reloaded on the next launch, and the app-offer loader
 * that retries until a local Python server answers. State that must outlive a launch is carried by
 * Relaunch, which restarts the host and rebuilds the kept objects. RunUntil, FreePort and
 * StubsFolder support the app-offer test, which routes HttpClient through a loopback proxy port
 * chosen once for the process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Text.Json;
using System.Threading;
using Assets.Scripts;
using Assets.Scripts.AppOffer;
using Assets.Scripts.Popups;
using com.brivelin.airhockey;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Ads (AdSDK through the Java proxy stand-in), the leaderboard (GameService through the Play
/// Games stand-in, whose scores stay in statics across tests) and the app offers (through the
/// app-offer server stand-in).
/// </summary>
public class ServicesTests
{
    /// <summary>
    /// The log line that marks an interstitial actually being displayed.
    /// </summary>
    const string Shown = "SDKProxyNew.ShowIntersisialAd: interstitial shown";

    // The engine's WWW reads the proxy once per process, at its first request: one port for all.
    static readonly int ProxyPort = FreePort();

    [Fact]
    public void AdsShowBannerPreloadAndSendConversionOnThirdLaunchOnly()
    {
        Kit.Fresh();
        // Each of four launches shows the banner, preloads an interstitial to state 3 and adds one
        // to the conversions count; only the third launch sends the conversion.
        for (int launch = 1; launch <= 4; launch++)
        {
            if (launch > 1)
                Relaunch();
            Assert.Contains("SDKProxyNew.SetBannerVisible True", EngineHost.Log);
            Assert.Equal(3, SDKProxyNew.interstitialState);
            Assert.Equal(launch, PlayerPrefs.GetInt("conversions"));
            Assert.Equal(launch == 3, EngineHost.Log.Contains("SDKProxyNew.SendConversion"));
        }
    }

    [Fact]
    public void InterstitialIsPreloadedEvery30SecondsOnlyWhenIdleOrFailed()
    {
        Kit.Fresh();
        // The preload timer fires at 30 s: states 0 and 2 become 3, while state 1 is left as it
        // is.
        foreach (var (state, after) in new[] { (0, 3), (2, 3), (1, 1) })
        {
            SDKProxyNew.interstitialState = state;
            EngineHost.RunFor(29);
            Assert.Equal(state, SDKProxyNew.interstitialState);
            EngineHost.RunFor(1.1f);
            Assert.Equal(after, SDKProxyNew.interstitialState);
        }
    }

    [Fact]
    public void NoAdsHidesTheBannerAndStopsInterstitialsAcrossLaunches()
    {
        Kit.Fresh();
        // SetNoADS hides the banner at once. After a relaunch it neither preloads (the state stays
        // 0 after 31 s) nor shows an interstitial, even when one is ready.
        AdSDK.ShowFullscreen();
        Assert.Contains(Shown, EngineHost.Log);
        AdSDK.SetNoADS();
        Assert.Contains("SDKProxyNew.SetBannerVisible False", EngineHost.Log);
        Relaunch();
        EngineHost.RunFor(31);
        Assert.Equal(0, SDKProxyNew.interstitialState);
        SDKProxyNew.interstitialState = 3;
        AdSDK.ShowFullscreen();
        // This passes only if the log no longer holds the line written before the relaunch.
        Assert.DoesNotContain(Shown, EngineHost.Log);
    }

    [Fact]
    public void LeaderboardSignsInLoadsTheScoreAndCountsEachWin()
    {
        Kit.Fresh();
        // The sign-in message must already be in the log after Fresh.
        Assert.Contains("Login Sucess", EngineHost.Log);
        long kept = WinThenShowLeaderboard();
        // A new launch starts from the loaded score, not from 0.
        Relaunch();
        Assert.Equal(kept + 1, WinThenShowLeaderboard());
    }

    [Fact]
    public void OnlyOnePlayerWinsAreReported()
    {
        Kit.Fresh();
        // Loss, draw and two-player results must not send a score update.
        foreach (var type in new[] { PopupType.OnePlayerLose, PopupType.OnePlayerDraw, PopupType.TwoPlayersWin, PopupType.TwoPlayersDraw })
            PopupsController.Instance.Show(type);
        Assert.DoesNotContain("Update Score Success", EngineHost.Log);
    }

    [Fact]
    public void AppOffersRetryTheProbeThenFillEachButtonWithADifferentApp()
    {
        Kit.Fresh();
        string stubs = StubsFolder();
        // Maps each application name in the stub list to its url.
        var urls = JsonDocument.Parse(File.ReadAllText(Path.Combine(stubs, "app_offers.json"))).RootElement
            .GetProperty("applications").EnumerateArray()
            .ToDictionary(app => app.GetProperty("name").GetString(), app => app.GetProperty("url").GetString());
        // Requests go through a loopback proxy on ProxyPort, where the Python server will listen.
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ProxyPort);
        var buttons = new AppOfferBtnVisualizer[urls.Count];
        EngineHost.Build(() =>
        {
            for (int i = 0; i < buttons.Length; i++)
                buttons[i] = Kit.Add<AppOfferBtnVisualizer>(Kit.Make<Button>("offer " + i).gameObject);
            // The loader's private buttons field is set by reflection to the offer buttons built
            // here.
            Kit.Make<AppOfferJsonLoader>("offers", loader => typeof(AppOfferJsonLoader)
                .GetField("buttons", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(loader, buttons));
        });
        // No server yet: the probe fails, nothing is filled, and the loader tries again.
        RunUntil(() => EngineHost.Log.Contains("No internet connection"));
        Assert.All(buttons, b => Assert.True(string.IsNullOrEmpty(b.nameText.text)));
        // The server takes the proxy port as its argument; the finally block kills it even when
        // the wait fails.
        var server = Process.Start("python3", Path.Combine(stubs, "app_offer_server.py") + " " + ProxyPort);
        try
        {
            RunUntil(() => buttons.All(b => !string.IsNullOrEmpty(b.nameText.text)));
        }
        finally
        {
            server.Kill();
            server.WaitForExit();
        }
        // The sorted names equal the list's names, so each button got a different app.
        Assert.Equal(urls.Keys.OrderBy(n => n), buttons.Select(b => b.nameText.text).OrderBy(n => n));
        foreach (var b in buttons)
        {
            // Clicking a button must open exactly the url of the app it shows.
            b.GetComponent<Button>().onClick.Invoke();
            Assert.Equal("OpenURL " + urls[b.nameText.text], EngineHost.Log.Last());
        }
    }

    /// <summary>
    /// Restarts the host, rebuilds the objects Kit keeps across launches and runs one frame so they
    /// start.
    /// </summary>
    static void Relaunch()
    {
        EngineHost.Restart();
        EngineHost.Build(Kit.Kept);
        EngineHost.Frame();
    }

    /// <summary>
    /// Wins a one-player match's result popup, then opens the leaderboard from the menu and
    /// returns the score it shows.
    /// </summary>
    static long WinThenShowLeaderboard()
    {
        PopupsController.Instance.Show(PopupType.OnePlayerWin);
        Assert.Contains("Update Score Success", EngineHost.Log);
        Kit.Load("Menu");
        UnityEngine.Object.FindObjectOfType<MenuButtons>().LeaderBoardButton();
        // The shown score is the last space-separated word of the newest leaderboard line.
        string line = EngineHost.Log.Last(l => l.StartsWith("Leaderboard LEADERBOARD_ID_PLACEHOLDER: "));
        return long.Parse(line.Substring(line.LastIndexOf(' ') + 1));
    }

    /// <summary>
    /// Runs frames (WWW answers on other threads) until done holds, for 20 s of wall time at most.
    /// </summary>
    static void RunUntil(Func<bool> done)
    {
        var clock = Stopwatch.StartNew();
        // Each pass runs a 0.1 s frame and sleeps 10 ms so answers from other threads can arrive;
        // the final assert reports a timeout.
        while (!done() && clock.Elapsed.TotalSeconds < 20)
        {
            EngineHost.Frame(0.1f);
            Thread.Sleep(10);
        }
        Assert.True(done());
    }

    static int FreePort()
    {
        // Port 0 lets the system pick a free loopback port, which is read and then released.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    static string StubsFolder()
    {
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        // Walks up from the test binaries' folder to the first ancestor holding
        // stubs/app_offer_server.py.
        while (!File.Exists(Path.Combine(dir.FullName, "stubs", "app_offer_server.py")))
            dir = dir.Parent;
        return Path.Combine(dir.FullName, "stubs");
    }
}
