/*
 * Drives the shop, free coins and result video through their popups, and checks what each costs or
 * gives and what the next match uses. Purchases go through the row visualizers of the background,
 * mallet and puck lists. After a purchase the row at that index carries a Bought visualizer whose
 * toggle marks the active item, while the storages keep ownership and the active id. The helpers
 * read a list row by index, find the menu, expire the coins timer and play a video over three
 * frames. Tests that cross a relaunch keep preferences in a temporary file.
 */
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.Coins;
using Assets.Scripts.Popups;
using Assets.Scripts.Shop;
using Assets.Scripts.Shop.Bits;
using Assets.Scripts.Shop.Locations;
using Assets.Scripts.Shop.Pucks;
using Assets.Scripts.UI.Popups;
using com.brivelin.airhockey;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    static int Coins => Currency.Instance.CoinsCount;

    /// <summary>
    /// Reads component T from the list row at index, counted among the content object's children.
    /// </summary>
    static T Row<T>(GameObject content, int index) => content.transform.GetChild(index).GetComponent<T>();

    static MenuButtons Menu() => Object.FindObjectOfType<MenuButtons>();

    /// <summary>
    /// Moves the stored end of the coins timer to one second ago, in UTC ticks, so the next frame
    /// finds it expired.
    /// </summary>
    static void EndTimer() => PlayerPrefs.SetString("CoinsTimerEnd", System.DateTime.UtcNow.AddSeconds(-1).Ticks.ToString());

    /// <summary>
    /// Starts the video and runs three frames before its result is checked.
    /// </summary>
    static void Watch(VideoLoader video)
    {
        video.ShowVideo();
        EngineHost.Frames(3);
    }

    [Fact]
    public void ShopBuysItemsThatShowInTheNextMatchAfterARelaunch()
    {
        Kit.Fresh();
        string prefs = System.IO.Path.GetTempFileName();
        EngineHost.PlayerPrefsFile = prefs;
        Kit.Load("Menu");
        Currency.Instance.AddCoins(100);
        Kit.Tap("Menu_Shop");
        var shop = Kit.Opened<ShopPopup>();
        // The shop's coin label shows the 100 coins.
        Assert.Equal("100", shop.coinsText.text);
        shop.OnBgsBtnClick();
        var bgs = Kit.Opened<BgsPopup>();
        var bg = Row<BgVisualizer>(bgs.scrollercontent, 2);
        // After a purchase, the row at the same index shows a toggle already on, because the
        // bought item becomes active.
        bg.OnBuyBtnClick();
        Assert.True(Row<BoughtBgVisualizer>(bgs.scrollercontent, 2).bgToggle.isOn);
        bgs.OnBackBtnClick();
        shop.OnBitsBtnClick();
        var bits = Kit.Opened<BitsPopup>();
        var bit = Row<BitVisualizer>(bits.scrollercontent, 3);
        bit.OnBuyBtnClick();
        Assert.True(Row<BoughtBitVisualizer>(bits.scrollercontent, 3).bitToggle.isOn);
        bits.OnBackBtnClick();
        shop.OnPucksBtnClick();
        var pucks = Kit.Opened<PucksUI>();
        var puck = Row<PuckVisualizer>(pucks.scrollercontent, 1);
        puck.OnBuyBtnClick();
        // The coins left are 100 minus the three prices.
        int left = 100 - bg.Data.Price - bit.Data.Price - puck.Data.Price;
        Assert.Equal(left, Coins);
        Assert.True(Row<BoughtPuckVisualizer>(pucks.scrollercontent, 1).puckToggle.isOn);

        // After a restart with the same preferences file, a training match against the bot shows
        // the bought background, mallet and puck.
        EngineHost.Restart();
        EngineHost.Build(Kit.Kept);
        Settings.vsBot = Settings.training = true;
        Kit.Load("Game");
        var match = Object.FindObjectOfType<ApplyGameElements>();
        Assert.Equal(bg.Data.Path, match.bgImg.sprite.name);
        Assert.Equal(bit.Data.Path, match.playerBitImg.sprite.name);
        Assert.Equal(puck.Data.Path, match.puckImg.sprite.name);
        Assert.Equal(left, Coins);
        System.IO.File.Delete(prefs);
    }

    [Fact]
    public void TooFewCoinsShowNotEnoughMoneyOverThePageAndTakeNothing()
    {
        Kit.Fresh();
        Kit.Load("Menu");
        Menu().ShopButton();
        Kit.Opened<ShopPopup>().OnBitsBtnClick();
        var bits = Kit.Opened<BitsPopup>();
        var row = Row<BitVisualizer>(bits.scrollercontent, 1);
        // One coin short of the price, the buy takes nothing, marks nothing as bought and opens
        // NoMoneyPopup over the list.
        Currency.Instance.AddCoins(row.Data.Price - 1);
        row.OnBuyBtnClick();
        Assert.Equal(row.Data.Price - 1, Coins);
        Assert.False(BitsStorage.Instance.IsBought(row.Data.Id));
        // Closing it returns to the same BitsPopup, and Buttons.stop stays set while the list is
        // open.
        Kit.Opened<NoMoneyPopup>().Close();
        Assert.Same(bits, Kit.Opened<BitsPopup>());
        Assert.True(Buttons.stop);
        // With the exact price, the buy leaves 0 coins and makes the bit active.
        Currency.Instance.AddCoins(1);
        row.OnBuyBtnClick();
        Assert.Equal(0, Coins);
        Assert.Equal(row.Data.Id, BitsStorage.Instance.ActiveBit.Id);
    }

    [Fact]
    public void OnlyEachListsFirstItemIsOwnedFromTheStart()
    {
        Kit.Fresh();
        Kit.Load("Menu");
        Menu().ShopButton();
        var shop = Kit.Opened<ShopPopup>();
        shop.OnBgsBtnClick();
        var bgs = Kit.Opened<BgsPopup>().scrollercontent;
        shop.OnBitsBtnClick();
        var bits = Kit.Opened<BitsPopup>().scrollercontent;
        shop.OnPucksBtnClick();
        var pucks = Kit.Opened<PucksUI>().scrollercontent;
        foreach (var content in new[] { bgs, bits, pucks })
        {
            // Only row 0 of each list has a toggle, and it is switched on; the other rows, not yet
            // bought, have none.
            Assert.True(content.transform.GetChild(0).GetComponentInChildren<Toggle>().isOn);
            for (int i = 1; i < content.transform.childCount; i++)
                Assert.Null(content.transform.GetChild(i).GetComponentInChildren<Toggle>());
        }
        Currency.Instance.AddCoins(100);
        // Buying background 1 does not mark the mallet or puck with id 1 as bought, because each
        // storage keeps its own ownership.
        Row<BgVisualizer>(bgs, 1).OnBuyBtnClick();
        Assert.False(BitsStorage.Instance.IsBought(1));
        Assert.False(PuckStorage.Instance.IsBought(1));
    }

    [Fact]
    public void TheChosenItemFollowsTheToggleAndTheBotTakesAnotherMallet()
    {
        Kit.Fresh();
        Kit.Load("Menu");
        Currency.Instance.AddCoins(100);
        Menu().ShopButton();
        var shop = Kit.Opened<ShopPopup>();
        shop.OnBitsBtnClick();
        var content = Kit.Opened<BitsPopup>().scrollercontent;
        int last = content.transform.childCount - 1;
        // Buying activates the newest item, so after the last bit is bought row 1's toggle is off.
        // Switching row 1 on turns the last one off and makes id 1 active, and the choice survives
        // reopening the list.
        Row<BitVisualizer>(content, 1).OnBuyBtnClick();
        Row<BitVisualizer>(content, last).OnBuyBtnClick();
        Assert.False(Row<BoughtBitVisualizer>(content, 1).bitToggle.isOn);
        Row<BoughtBitVisualizer>(content, 1).bitToggle.isOn = true;
        Assert.False(Row<BoughtBitVisualizer>(content, last).bitToggle.isOn);
        Assert.Equal(1, BitsStorage.Instance.ActiveBit.Id);
        Kit.Opened<BitsPopup>().OnBackBtnClick();
        shop.OnBitsBtnClick();
        content = Kit.Opened<BitsPopup>().scrollercontent;
        Assert.True(Row<BoughtBitVisualizer>(content, 1).bitToggle.isOn);
        foreach (int chosen in new[] { 0, last })
        {
            Row<BoughtBitVisualizer>(content, chosen).bitToggle.isOn = true;
            // Sixty random bot picks must avoid the active bit yet cover all the other bits, which
            // number last in a list of last + 1.
            var bot = Enumerable.Range(0, 60).Select(_ => BitsStorage.Instance.ChooseRandomBit().Id).Distinct().ToList();
            Assert.DoesNotContain(BitsStorage.Instance.ActiveBit.Id, bot);
            Assert.Equal(last, bot.Count);
        }
    }

    [Fact]
    public void FreeCoinsGiveThreeThenWaitForTheTimerAndAVideoGivesFive()
    {
        Kit.Fresh();
        Kit.Load("Menu");
        EngineHost.Build(() => Kit.Make<AdSDK>("AdSDK"));
        // The timer button gives 3 coins and then disables itself, with its countdown starting at
        // 00 : 59.
        Menu().FreeCoinsButton();
        var free = Kit.Opened<FreeCoinsPopup>();
        Assert.True(free.timer_btn.interactable);
        free.OnTimeCoinsBtnClick();
        EngineHost.Frame();
        Assert.Equal(3, Coins);
        Assert.False(free.timer_btn.interactable);
        Assert.StartsWith("00 : 59", free.timer_text.text);
        // Once the timer has expired the button comes back and the countdown text is hidden; a
        // watched video then adds 5, reaching 8.
        EndTimer();
        EngineHost.Frame();
        Assert.True(free.timer_btn.interactable);
        Assert.False(free.timer_text.gameObject.activeSelf);
        Watch(free.GetComponentInChildren<VideoLoader>());
        Assert.Equal(8, Coins);
        // Closing the popup clears Buttons.stop.
        free.OnCloseBtnClick();
        Assert.False(Buttons.stop);
    }

    [Fact]
    public void TheCoinsTimerRunsAcrossARelaunchAndTicksOnceAtItsEnd()
    {
        Kit.Fresh();
        Kit.Load("Menu");
        Menu().FreeCoinsButton();
        Kit.Opened<FreeCoinsPopup>().OnTimeCoinsBtnClick();
        // Claiming starts the timer, and after a restart it is still running with more than 3500
        // left in CoinsTimer.Instance.time.
        EngineHost.Restart();
        EngineHost.Build(Kit.Kept);
        Kit.Load("Menu");
        Menu().FreeCoinsButton();
        var free = Kit.Opened<FreeCoinsPopup>();
        EngineHost.Frame();
        Assert.False(free.timer_btn.interactable);
        Assert.True(CoinsTimer.Instance.time > 3500);
        // When it expires, three frames set the time to zero and log a single Tick; claiming again
        // brings the total to 6.
        EndTimer();
        EngineHost.Frames(3);
        Assert.True(free.timer_btn.interactable);
        Assert.Equal(0, CoinsTimer.Instance.time);
        Assert.Single(EngineHost.Log, "Tick");
        free.OnTimeCoinsBtnClick();
        Assert.Equal(6, Coins);
    }

    [Fact]
    public void AVideoDoublesAWinsCoinsAndAFailedOneSaysWhy()
    {
        Kit.Fresh();
        EngineHost.Build(() => Kit.Make<AdSDK>("AdSDK"));
        Settings.vsBot = Settings.training = true;
        // With maxScore at 1, one goal ends the training match as a win, which pays
        // ResultPopup.WinCoins and stores that amount as lastAddCoins.
        Settings.maxScore = 1;
        Kit.Load("Game");
        Kit.topGoal.SendMessage("OnCollisionEnter2D", new Collision2D(Kit.puck.gameObject));
        var video = Kit.Opened<ResultPopup>().GetComponentInChildren<VideoLoader>();
        Assert.Equal(ResultPopup.WinCoins, PlayerPrefs.GetInt("lastAddCoins"));
        // The video adds the same amount again and then disables its button.
        Watch(video);
        Assert.Equal(2 * ResultPopup.WinCoins, Coins);
        Assert.False(video.videoBtn.interactable);
        // A failing video (videoState set to 1, then to 2 a frame later) is expected to open
        // NoVideosPopup on a carrier network and NoConnectionPopup with no network; the coins stay
        // unchanged.
        foreach (var network in new[] { NetworkReachability.ReachableViaCarrierDataNetwork, NetworkReachability.NotReachable })
        {
            EngineHost.Reachability = network;
            SDKProxyNew.videoState = 1;
            video.ShowVideo();
            EngineHost.Frame();
            SDKProxyNew.videoState = 2;
            EngineHost.RunFor(1);
            var popup = PopupsController.Instance.OpenedPopup;
            Assert.IsType(network == NetworkReachability.NotReachable ? typeof(NoConnectionPopup) : typeof(NoVideosPopup), popup);
            popup.Close();
        }
        Assert.Equal(2 * ResultPopup.WinCoins, Coins);
    }

    [Fact]
    public void SettingsChosenInTheMenuRuleTheNextMatch()
    {
        Kit.Fresh();
        // The prefab rows get a known down sprite, so the pressed button of each row can be found
        // by comparing sprites.
        var prefab = (SettingsPopup)PopupsController.Instance.popups[(int)PopupType.Settings];
        foreach (var row in new[] { prefab.difficultToggle, prefab.tableToggle, prefab.speedToggle, prefab.vibroToggle })
            row.down = Resources.Load<Sprite>("down");
        Kit.Load("Menu");
        Kit.Tap("Menu_Settings");
        var settings = Kit.Opened<SettingsPopup>();
        var rows = new[] { settings.difficultToggle, settings.tableToggle, settings.speedToggle, settings.vibroToggle };
        // The starting pressed indices are 1, 0, 0, 0; clicks with 3, 2, 2, 2 move them to 2, 1,
        // 1, 1, so the click argument counts from one.
        Assert.Equal(new[] { 1, 0, 0, 0 }, rows.Select(r => System.Array.FindIndex(r.buttons, b => b.image.sprite == r.down)));
        settings.OnDifficultBtnClick(3);
        settings.OnTableBtnClick(2);
        settings.OnSpeedBtnClick(2);
        settings.OnVibroBtnClick(2);
        // Volume changes go straight to the music and game sound sources.
        settings.OnMusicVolumeChanged(0.25f);
        settings.OnSoundVolumeChanged(0.5f);
        Assert.Equal(new[] { 2, 1, 1, 1 }, rows.Select(r => System.Array.FindIndex(r.buttons, b => b.image.sprite == r.down)));
        Assert.Equal(Settings.Difficult.Hard, Settings.difficult);
        Assert.Equal(0.25f, MusicMangerSingletone.Instance.audioSource.volume);
        Assert.Equal(0.5f, GameMusicManager.Instance.audioSource.volume);
        settings.OnBackBtnClick();
        Assert.False(Buttons.stop);

        // In the next two-player match the chosen settings apply: an upward velocity of 100 is cut
        // to the Fast speed, the wall's hit effect has red 100/255, and no Vibrate is logged.
        Menu().TwoPlayersButton();
        EngineHost.Frame();
        Kit.puck.gameObject.tag = "Player";
        Kit.puck.rigidbody2D.velocity = new Vector2(0, 100);
        EngineHost.Frame();
        Assert.Equal(Constants.PUCK_SPEEDS[(int)Settings.Speed.Fast], Kit.puck.rigidbody2D.velocity.magnitude, 3);
        GameObject.Find("wall left").SendMessage("OnCollisionEnter2D", new Collision2D(Kit.puck.gameObject, new ContactPoint2D(new Vector2(-4, 0), Vector2.right)));
        Assert.Equal(100 / 255f, Object.FindObjectOfType<ParticleSystem>().startColor.r, 3);
        Assert.DoesNotContain("Vibrate", EngineHost.Log);
    }
}
