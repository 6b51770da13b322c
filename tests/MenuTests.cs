/*
 * Checks what the menu side of the game shows and keeps: the first-launch grant of coins and
 * counters, texts that follow the system language, experience bars and levels, the back key's exit
 * popup, and camera and table adjustments to the screen. It also covers link buttons, coin
 * spending and the interstitial rhythm. Launch builds the first scene's splash, ad and
 * game-service objects and runs frames until Menu is loaded. Label and the scene tests build
 * single objects with EngineHost.Build and read them after a frame.
 */
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.Popups;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// The first scene as the engine builds it, run until the menu is loaded.
    /// </summary>
    static void Launch()
    {
        EngineHost.Build(() =>
        {
            Kit.Make<SplashScreen>("Splash");
            Kit.Make<AdSDK>("AdSDK");
            Kit.Make<GameService>("GameService");
        });
        // Waits at most 100 frames for the splash to move to Menu, then runs one frame more so the
        // menu's own start-up has run before the check.
        for (int i = 0; i < 100 && Application.loadedLevelName != "Menu"; i++)
            EngineHost.Frame();
        EngineHost.Frame();
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void FirstLaunchGivesTheStartOnce()
    {
        Kit.Fresh();
        Launch();
        // A fresh launch grants 15 coins and the default name User.
        Assert.Equal(15, Currency.Instance.CoinsCount);
        Assert.Equal("User", Object.FindObjectOfType<MenuUI>().usernameText.text);
        // Reading with a default of -1 shows each counter was written as 0 and is not merely
        // absent.
        foreach (string key in new[] { "JuniorCups", "HighCups", "EliteCups", "numberOfGames", "numberOfWins" })
            Assert.Equal(0, PlayerPrefs.GetInt(key, -1));
        Assert.True(PlayerPrefs.HasKey(Championship.JUNIOR.Name + "LastTime"));

        // Spending 5 and launching again leaves 10, so the 15-coin grant is not given a second
        // time.
        Currency.Instance.Spend(5);
        EngineHost.Restart();
        Launch();
        Assert.Equal(10, Currency.Instance.CoinsCount);
    }

    [Fact]
    public void HelpAndTextsFollowTheSystemLanguage()
    {
        // Fresh takes a system language; with ru the help text and the label are Russian.
        Kit.Fresh("ru");
        Launch();
        Kit.Tap("Menu_Help");
        var help = Kit.Opened<HeplPopup>();
        Assert.StartsWith("Аэрохоккей", help.GetComponentInChildren<HelpManager>().text.text);
        Assert.Equal("ПОМОЩЬ", Label(LanguageManager.Places.Help));

        // With de the test expects the English label.
        Kit.Fresh("de");
        Assert.Equal("HELP", Label(LanguageManager.Places.Help));
    }

    /// <summary>
    /// Builds a TextMesh carrying a LanguageManager for the given place, lets one frame pass so it
    /// writes its text, and returns that text.
    /// </summary>
    static string Label(LanguageManager.Places place)
    {
        TextMesh mesh = null;
        EngineHost.Build(() =>
        {
            mesh = Kit.Make<TextMesh>("label");
            Kit.Add<LanguageManager>(mesh.gameObject, l => l.place = place);
        });
        EngineHost.Frame();
        return mesh.text;
    }

    [Fact]
    public void ProfileAndMenuShowTheExperience()
    {
        Kit.Fresh();
        // At level 2 the next level needs Constants.levels[1] points, here 1000. So 250 shows as
        // 250/1000 and as a 0.25 fill in both the profile and the menu.
        PlayerPrefs.SetInt("level", 2);
        PlayerPrefs.SetInt("experience", 250);
        Kit.Load("Profile");
        var profile = Object.FindObjectOfType<Experience>();
        Assert.Equal("250/1000", profile.xpText.text);
        Assert.Equal(0.25f, profile.xpImage.fillAmount);

        Kit.Load("Menu");
        var menu = Object.FindObjectOfType<MenuUI>();
        Assert.Equal(0.25f, menu.experienceBar.fillAmount);
        Assert.Equal("250/1000", menu.experienceText.text);
    }

    [Fact]
    public void ExperienceGainsLevelsAndStopsAtTheLastLevel()
    {
        Kit.Fresh();
        Settings.difficult = Settings.Difficult.Hard;
        Kit.Load("Profile");
        // On Hard a puck touch plus a goal give 153, and a win adds 300 to reach 453. The next
        // goal, worth 150, passes 500, so level 2 starts with the 103 left over.
        Experience.touchPuck();
        Experience.scoreGoal();
        Assert.Equal(153, Experience.currentExperience);
        Experience.winGame();
        Assert.Equal(453, PlayerPrefs.GetInt("experience"));
        Assert.Equal(1, PlayerPrefs.GetInt("numberOfWins"));
        Experience.scoreGoal();
        Assert.Equal(2, PlayerPrefs.GetInt("level"));
        Assert.Equal(103, Experience.currentExperience);
        Assert.Equal(Constants.levels[1], Experience.experienceToNextlevel);

        // One point short of the last level's threshold, a win fills the bar exactly to
        // experienceToNextlevel and the level stays the last one. Later goals add nothing past
        // that cap, shown as 22000/22000.
        PlayerPrefs.SetInt("level", Constants.maxLevel);
        PlayerPrefs.SetInt("experience", Constants.levels[Constants.maxLevel - 1] - 1);
        Kit.Load("Profile");
        Experience.winGame();
        Assert.Equal(Constants.maxLevel, PlayerPrefs.GetInt("level"));
        Assert.Equal(Experience.experienceToNextlevel, Experience.currentExperience);
        Kit.Load("Profile");
        Experience.scoreGoal();
        Assert.Equal(Experience.experienceToNextlevel, Experience.currentExperience);
        Assert.Equal("22000/22000", Object.FindObjectOfType<Experience>().xpText.text);
    }

    [Fact]
    public void BackShowsExitThenClosesAndYesQuits()
    {
        Kit.Fresh();
        Kit.Load("Menu");
        // Escape with no popup opens ExitPopup and sets Buttons.stop; Escape again closes it and
        // clears the flag.
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Frame();
        Assert.IsType<ExitPopup>(PopupsController.Instance.OpenedPopup);
        Assert.True(Buttons.stop);

        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Frame();
        Assert.Null(PopupsController.Instance.OpenedPopup);
        Assert.False(Buttons.stop);

        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Frame();
        // Yes in the exit popup requests that the application quit.
        Kit.Opened<ExitPopup>().OnYesBtnClick();
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void ScreenAndTableShapeTheScene()
    {
        Kit.Fresh();
        // For each screen the camera's orthographic size is expected to become the given value,
        // and a label at y 2 moves to 2 times the background's y scale.
        foreach (var (width, height, size) in new[] { (1080, 1920, 11.85f), (1200, 1600, 10f) })
        {
            EngineHost.SetScreen(width, height);
            CameraSize camera = null;
            Transform label = null;
            EngineHost.Build(() =>
            {
                // The camera starts at size 10 before CameraSize adjusts it.
                camera = Kit.Make<CameraSize>("camera", c => c.gameObject.AddComponent<Camera>().orthographicSize = 10);
                label = Kit.Make<ResizeManager>("label", r => r.background = camera.background).transform;
                label.position = new Vector3(0, 2, 0);
            });
            EngineHost.Frame();
            Assert.Equal(size, camera.GetComponent<Camera>().orthographicSize, 2);
            Assert.Equal(2 * camera.background.transform.localScale.y, label.position.y, 3);
        }

        // With the Football table, SpriteChange picks sprites[1], and the particle colour's red is
        // 100/255.
        Settings.table = Settings.Table.Football;
        var sprites = new[] { new Sprite(), new Sprite(), new Sprite() };
        SpriteRenderer table = null;
        ParticleSystem particle = null;
        EngineHost.Build(() =>
        {
            table = Kit.Make<SpriteRenderer>("table");
            Kit.Add<SpriteChange>(table.gameObject, s => s.sprites = sprites);
            particle = Kit.Make<ParticleSystem>("particle");
            Kit.Add<DestroyAfterCreate>(particle.gameObject);
        });
        Assert.Same(sprites[1], table.sprite);
        Assert.Equal(100 / 255f, particle.startColor.r, 3);
        EngineHost.RunFor(0.5f);
        // Unity overloads == so a destroyed object compares equal to null, which Assert.Null would
        // not detect; the particle must be gone after 0.5 s.
        Assert.True(particle == null);
    }

    [Fact]
    public void LinksOpenTheirPages()
    {
        Kit.Fresh();
        Kit.Load("Menu");
        // Each link button writes an OpenURL line with its page to the log.
        Kit.Tap("Menu_VK");
        Kit.Tap("Menu_FB");
        Assert.Contains("OpenURL https://vk.com/mirivo", EngineHost.Log);
        Assert.Contains("OpenURL https://www.facebook.com/groups/mirivo", EngineHost.Log);

        // A championship is initialized before its popup is shown; the popup's rate-us button
        // opens the app's store page.
        Championship.initializeChampionship(Championship.JUNIOR);
        PopupsController.Instance.Show(PopupType.Championship);
        Kit.Opened<ChampionshipPopup>().OnRateUsBtnClick();
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=air.hockey.glow", EngineHost.Log);
    }

    [Fact]
    public void CoinsAreSpentOnlyWhenEnoughAndKeptAcrossLaunches()
    {
        Kit.Fresh();
        // Preferences are written to a temporary file so they outlive EngineHost.Restart; the file
        // is deleted at the end.
        EngineHost.PlayerPrefsFile = Path.GetTempFileName();
        Currency.Instance.AddCoins(12);
        // From 12 coins, spending 5 succeeds; spending 8 then exceeds the 7 left, so it fails and
        // takes nothing.
        Assert.True(Currency.Instance.Spend(5));
        Assert.False(Currency.Instance.Spend(8));
        Assert.Equal(7, Currency.Instance.CoinsCount);
        EngineHost.Restart();
        Assert.Equal(7, Currency.Instance.CoinsCount);
        File.Delete(EngineHost.PlayerPrefsFile);
    }

    [Fact]
    public void EverySecondFinishedMatchIsDueAnInterstitial()
    {
        Kit.Fresh();
        var due = new List<bool>();
        // gamesCount goes from 1 to 4, and readyShowFullscreen is true for the even counts 2 and
        // 4.
        for (int i = 0; i < 4; i++)
        {
            Settings.gamesCount++;
            due.Add(Settings.readyShowFullscreen());
        }
        Assert.Equal(new[] { false, true, false, true }, due);
    }
}
