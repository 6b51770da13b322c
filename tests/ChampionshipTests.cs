using System;
using System.Linq;
using Assets.Scripts.Popups;
using Assets.Scripts.UI.Popups;
using UnityEngine;
using Xunit;

public class ChampionshipTests
{
    [Fact]
    public void JuniorRunFromTheMenuToTheCup()
    {
        Kit.Fresh();
        EngineHost.Build(() => Kit.Make<SplashScreen>("splash"));
        // One second of frames lets the splash scene hand over to the menu before the Championship
        // button is tapped.
        EngineHost.RunFor(1);
        int coins = Currency.Instance.CoinsCount;
        Kit.Tap("Championship");
        EngineHost.Frame();
        var menu = UnityEngine.Object.FindObjectOfType<ChampionshipMenu>();
        Assert.False(menu.junior_champ.enabled);
        // The regex also accepts 02 : 59 : nn, so the test still passes when a second boundary
        // passes between the stamp and the check. Tapping the disabled Junior button leaves the
        // scene on "Championship".
        Assert.Matches(@"^(03 : 00 : 00|02 : 59 : \d\d)$", menu.junior_timer.text);
        Kit.Tap("Championship_Junior");
        EngineHost.Frame();
        Assert.Equal("Championship", Application.loadedLevelName);

        // Backdates Junior's stamp by three hours. The cooldown is then over: the timer reads zero
        // and the button becomes enabled on the next frame.
        Stamp("Junior", -3);
        EngineHost.Frame();
        Assert.True(menu.junior_champ.enabled);
        Assert.Equal("00 : 00 : 00", menu.junior_timer.text);
        Kit.Tap("Championship_Junior");
        EngineHost.Frame();
        Assert.Equal("ChampionshipHome", Application.loadedLevelName);
        // Reads the four TextMesh rows of each of the two group blocks, in child order, which
        // gives eight rows. The new run must list eight different entrants, all with 0 points,
        // with the player's row fourth.
        var rows = Home().groups.SelectMany(g => Enumerable.Range(0, 4).Select(i => g.transform.GetChild(i).GetComponent<TextMesh>().text)).ToList();
        Assert.Equal("USER 0", rows[3]);
        Assert.Equal(8, rows.Distinct().Count());
        Assert.All(rows, r => Assert.EndsWith(" 0", r));

        // JUNIOR has three group matches, then a semifinal and a final. Each pass checks that the
        // pager's last step is the current stage, plays on Easy to 3, and scores three goals. It
        // then expects YouWin, or WinChampionship after the final.
        foreach (var stage in new[] { "Group", "Group", "Group", "Semifinal", "Final" })
        {
            Assert.Equal(stage, Championship.currentStage.ToString());
            Assert.Equal(stage, Home().scroller.steps.Last());
            Play();
            Assert.Equal(Settings.Difficult.Easy, Settings.difficult);
            Assert.Equal(3, Settings.maxScore);
            Goals(Kit.topGoal);
            var popup = Kit.Opened<ChampionshipPopup>();
            Assert.Equal(stage == "Final" ? LanguageManager.Places.WinChampionship : LanguageManager.Places.YouWin, popup.text.place);
            popup.OnReturnChampioshipHome();
            EngineHost.Frame();
        }
        // After the final the run is over. The stage returns to NotStarted, one cup is saved, 8
        // coins are paid, and the cooldown disables Junior again. The five matches played count in
        // numberOfGames.
        Assert.Equal("Championship", Application.loadedLevelName);
        Assert.Equal(Championship.Stages.NotStarted, Championship.currentStage);
        Assert.Equal(1, PlayerPrefs.GetInt("JuniorCups"));
        Assert.Equal(coins + 8, Currency.Instance.CoinsCount);
        EngineHost.Frame();
        Assert.False(UnityEngine.Object.FindObjectOfType<ChampionshipMenu>().junior_champ.enabled);
        Assert.Equal(5, PlayerPrefs.GetInt("numberOfGames"));
    }

    [Fact]
    public void StageOrderAndLossesEndTheRun()
    {
        Kit.Fresh();
        // Walk follows getNextStage from Group to Final. Each higher level inserts one more
        // knockout stage before the semifinal.
        Assert.Equal("Group>Semifinal>Final", Walk(Championship.JUNIOR));
        Assert.Equal("Group>Quaterfinal>Semifinal>Final", Walk(Championship.HIGH));
        Assert.Equal("Group>OneEightFinal>Quaterfinal>Semifinal>Final", Walk(Championship.ELITE));

        // Three group losses leave the player with no points: out before the semifinal.
        Start();
        Settings.championship = Settings.vsBot = true;
        Kit.Load("Game");
        Score.top = 1;
        // Lets a whole timed match run out with Score.top at 1. The test expects the match to end
        // in a loss, with the result popup showing YouLose.
        EngineHost.RunFor(95, 0.1f);
        Assert.Equal(LanguageManager.Places.YouLose, Kit.Opened<ChampionshipPopup>().text.place);
        Championship.LoseGame();
        Championship.LoseGame();
        Assert.Equal(Championship.States.LoseChampionship, Championship.currentState);
        Assert.False(Championship.CheckUsername());
        // With the run lost and CheckUsername false, the game returns to the level menu. No cup is
        // given, and Junior's cooldown starts all the same.
        Championship.CheckWinOrLoseChampionship();
        EngineHost.Frame();
        Assert.Equal("Championship", Application.loadedLevelName);
        Assert.Equal(0, PlayerPrefs.GetInt("JuniorCups"));
        Assert.False(UpdateTimer.GetTimeIfLess(out _, Championship.JUNIOR));

        // A semifinal loss puts the rival in the final, so the run must end there too.
        Start();
        for (int i = 0; i < 3; i++)
            Championship.WinGame();
        Assert.Equal(Championship.Stages.Semifinal, Championship.currentStage);
        Championship.LoseGame();
        Assert.Equal(Championship.States.LoseChampionship, Championship.currentState);
    }

    [Fact]
    public void CooldownSeconds()
    {
        Kit.Fresh();
        // No stamp has been saved for ELITE, so the level is open with 0 seconds left.
        Assert.True(UpdateTimer.GetTimeIfLess(out int seconds, Championship.ELITE));
        Assert.Equal(0, seconds);
        UpdateTimer.SaveLastTime(Championship.JUNIOR);
        Assert.False(UpdateTimer.GetTimeIfLess(out seconds, Championship.JUNIOR));
        // Right after SaveLastTime, Junior reports about three hours left. The lower bound allows
        // up to 5 s of slow test execution.
        Assert.InRange(seconds, 3 * 3600 - 5, 3 * 3600);
        // A High stamp one hour old leaves 23 hours, which puts High's cooldown at 24 hours.
        Stamp("High", -1);
        Assert.False(UpdateTimer.GetTimeIfLess(out seconds, Championship.HIGH));
        Assert.InRange(seconds, 23 * 3600 - 5, 23 * 3600);
        Stamp("Junior", -3 - 1 / 3600.0);
        Assert.True(UpdateTimer.GetTimeIfLess(out seconds, Championship.JUNIOR));
        Assert.Equal(0, seconds);

        // The stamp is set 3 h minus 3725 s in the past, so 3725 s remain, which is 1 h 2 min 5 s.
        // The menu must show 01 : 02 : 00 to 01 : 02 : 05, or 01 : 01 : nn if the test crossed a
        // minute boundary, and keep Junior disabled.
        Stamp("Junior", -3 + 3725 / 3600.0);
        Kit.Load("Championship");
        var menu = UnityEngine.Object.FindObjectOfType<ChampionshipMenu>();
        Assert.Matches(@"^(01 : 02 : 0[0-5]|01 : 01 : \d\d)$", menu.junior_timer.text);
        Assert.False(menu.junior_champ.enabled);
    }

    [Fact]
    public void CupsOpenTheNextLevel()
    {
        Kit.Fresh();
        PlayerPrefs.SetInt("JuniorCups", 4);
        Kit.Load("Championship");
        var menu = UnityEngine.Object.FindObjectOfType<ChampionshipMenu>();
        // With only four Junior cups, High shows no timer text.
        Assert.Null(menu.high_timer.text);

        Start();
        Championship.currentState = Championship.States.WinChampionship;
        Championship.CheckWinOrLoseChampionship();
        EngineHost.Frame();
        menu = UnityEngine.Object.FindObjectOfType<ChampionshipMenu>();
        Assert.Equal(5, PlayerPrefs.GetInt("JuniorCups"));
        Assert.False(menu.high_champ.enabled);
        // The fifth Junior cup starts High's 24-hour cooldown, so High stays disabled until its
        // stamp is backdated a full day.
        Assert.Matches(@"^(24 : 00 : 00|23 : 59 : \d\d)$", menu.high_timer.text);
        Stamp("High", -24);
        EngineHost.Frame();
        Assert.True(menu.high_champ.enabled);
        Assert.Null(menu.elite_timer.text);

        // A sixth cup leaves High's stamp alone.
        string stamp = PlayerPrefs.GetString("HighLastTime");
        Start();
        Championship.WinChampionship();
        Assert.Equal(stamp, PlayerPrefs.GetString("HighLastTime"));

        // The tenth High cup pays High's reward and starts Elite's 72 hours.
        PlayerPrefs.SetInt("HighCups", 9);
        int coins = Currency.Instance.CoinsCount;
        // Starts a High run directly with nine High cups saved. The win must then pay High's 50
        // coins and show Elite's 72-hour timer.
        Championship.initializeChampionship(Championship.HIGH);
        Championship.WinChampionship();
        Assert.Equal(coins + 50, Currency.Instance.CoinsCount);
        Kit.Load("Championship");
        Assert.Matches(@"^(72 : 00 : 00|71 : 59 : \d\d)$", UnityEngine.Object.FindObjectOfType<ChampionshipMenu>().elite_timer.text);
    }

    [Fact]
    public void RunReloadsAfterRestart()
    {
        Kit.Fresh();
        Start();
        Championship.WinGame();
        // Snapshots every stage table as text, so the check after the relaunch can compare the
        // restored tables with it.
        string before = Tables();
        // After the relaunch the saved run must resume on ChampionshipHome at JUNIOR, against the
        // second opponent, with the same tables.
        Relaunch();
        Assert.Equal("ChampionshipHome", Application.loadedLevelName);
        Assert.Same(Championship.JUNIOR, Championship.currentDifficult);
        Assert.Equal(2, Championship.currentOpponent);
        Assert.Equal(before, Tables());

        Championship.WinGame();
        Championship.WinGame();
        Assert.Equal(Championship.Stages.Semifinal, Championship.currentStage);
        before = Tables();
        Relaunch();
        Assert.Equal(Championship.Stages.Semifinal, Championship.currentStage);
        Assert.Equal(before, Tables());
    }

    [Fact]
    public void LeavingMidWayCountsAsALoss()
    {
        Kit.Fresh();
        Start();
        Kit.Load("ChampionshipHome");
        Play();
        Kit.Tap("Game_Pause");
        Kit.Opened<PausePopup>().OnExitBtnClick();
        Kit.Opened<ExitChampionshipPopup>().OnYesBtnClick();
        EngineHost.Frame();
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.False(Settings.championship);
        Assert.Equal(1, PlayerPrefs.GetInt("numberOfGames"));
        Assert.Equal(0, PlayerPrefs.GetInt("numberOfWins"));
        // Leaving counts one game and no win. The test expects the first group table's entry at
        // [0][1] to hold 1.
        Assert.Equal(1, Championship.stages["Group"][0][1].Value);

        int rivalPoints = Championship.stages["Group"][0][2].Value;
        Kit.Load("ChampionshipHome");
        Play();
        // SystemCloseExit is built inside the running match before Relaunch. The relaunch must
        // then count the interrupted match as a loss: games go to 2, the opponent advances to 3,
        // and the rival's entry gains one point.
        EngineHost.Build(() => Kit.Make<SystemCloseExit>("quit"));
        Relaunch();
        Assert.Equal(2, PlayerPrefs.GetInt("numberOfGames"));
        Assert.Equal(3, Championship.currentOpponent);
        Assert.Equal(0, Championship.stages["Group"][0][0].Value);
        Assert.Equal(rivalPoints + 1, Championship.stages["Group"][0][2].Value);
    }

    [Fact]
    public void SwipesPageThroughTheStages()
    {
        Kit.Fresh();
        Start();
        for (int i = 0; i < 3; i++)
            Championship.WinGame();
        Kit.Load("ChampionshipHome");
        var home = Home();
        var pager = home.scroller;
        // Records where the first group block sits. Each page change is checked against this x:
        // the block of the shown page must land here.
        float tables = home.groups[0].transform.position.x;
        Assert.Equal("Group", pager.stageText.text);

        // After three wins only Group and Semifinal are reached. A left touch swipe moves to page
        // 1, which brings block 2 to the saved x and marks dots[1]. dots[2] stays hidden.
        Swipe(-300, true);
        Assert.Equal("Semifinal", pager.stageText.text);
        Assert.Equal(tables, home.groups[2].transform.position.x);
        Assert.Same(pager.currentDot, pager.dots[1].GetComponent<SpriteRenderer>().sprite);
        Assert.Same(pager.dot, pager.dots[0].GetComponent<SpriteRenderer>().sprite);
        Assert.False(pager.dots[2].activeSelf);
        // A second left swipe, by the mouse, cannot go past the last reached stage, so the pager
        // stays on page 1.
        Swipe(-300, false);
        Assert.Equal(1, pager.current);
        Assert.Equal(tables, home.groups[2].transform.position.x);

        // A 50-pixel swipe is too short to change the page. A 300-pixel swipe to the right returns
        // to Group.
        Swipe(50, false);
        Assert.Equal("Semifinal", pager.stageText.text);
        Swipe(300, false);
        Assert.Equal("Group", pager.stageText.text);
        Assert.Equal(tables, home.groups[0].transform.position.x);
        Assert.Same(pager.currentDot, pager.dots[0].GetComponent<SpriteRenderer>().sprite);
        // Play must still work after the paging.
        Play();
    }

    /// <summary>
    /// Presses at the screen's upper part, away from the buttons, and lifts dx pixels to the side,
    /// by a touch or by the mouse.
    /// </summary>
    static void Swipe(float dx, bool touch)
    {
        var from = new Vector2(540, 1500);
        var to = new Vector2(540 + dx, 1500);
        if (touch)
        {
            // A touch needs the Began and Ended phases in separate frames. SetTouches() with no
            // arguments then clears the touches, so later frames see no finger.
            EngineHost.SetTouches(new Touch { position = from, phase = TouchPhase.Began });
            EngineHost.Frame();
            EngineHost.SetTouches(new Touch { position = to, phase = TouchPhase.Ended });
            EngineHost.Frame();
            EngineHost.SetTouches();
        }
        else
        {
            EngineHost.SetMouse(from, true);
            EngineHost.Frame();
            EngineHost.SetMouse(to, false);
            EngineHost.Frame();
        }
    }

    static void Start()
    {
        PlayerPrefs.SetString("nameOfPlayer", "User");
        Championship.initializeChampionship(Championship.JUNIOR);
    }

    static void Play()
    {
        Kit.Tap("Championship_Play");
        EngineHost.Frame();
        Assert.Equal("Game", Application.loadedLevelName);
        // Three seconds of frames outlast the popup that holds play at the start of a match.
        EngineHost.RunFor(3);
    }

    static void Goals(GoalEvent goal)
    {
        // Three goals, each followed by 1.5 s of frames, reach the asserted maxScore of 3.
        for (int i = 0; i < 3; i++)
        {
            goal.SendMessage("OnCollisionEnter2D", new Collision2D(Kit.puck.gameObject));
            EngineHost.RunFor(1.5f);
        }
    }

    /// <summary>
    /// A new launch: statics as a new process has them, the kept objects, then the menu's
    /// "Championship" button, which loads the saved run.
    /// </summary>
    static void Relaunch()
    {
        // Each static the game sets during a run is put back to its value at process start. The
        // saved PlayerPrefs are the only place the run can be reloaded from.
        EngineHost.Restart();
        Championship.stages.Clear();
        Championship.initialized = false;
        Championship.currentDifficult = null;
        Championship.currentStage = Championship.Stages.NotStarted;
        Championship.currentOpponent = 1;
        Settings.championship = Buttons.stop = false;
        EngineHost.Build(Kit.Kept);
        Kit.Load("Menu");
        Kit.Tap("Championship");
        EngineHost.Frame();
    }

    static Championship Home() => UnityEngine.Object.FindObjectOfType<Championship>();

    /// <summary>
    /// Flattens each stage's nested values into "Key:v,v,…" so that two snapshots can be compared
    /// as strings.
    /// </summary>
    static string Tables() => string.Join(" ", Championship.stages.Select(s => s.Key + ":" + string.Join(",", s.Value.SelectMany(g => g))));

    static string Walk(Difficult level)
    {
        var stage = Championship.Stages.Group;
        string path = stage.ToString();
        // Starts at Group and appends each next stage given by the level until Final is reached.
        while (stage != Championship.Stages.Final)
            path += ">" + (stage = level.getNextStage(stage));
        return path;
    }

    /// <summary>
    /// Writes the level's "&lt;Level&gt;LastTime" key, the same key read back as "HighLastTime", as
    /// DateTime ticks shifted by the given hours. Negative hours make it look as if the last run
    /// was that long ago.
    /// </summary>
    static void Stamp(string level, double hours) =>
        PlayerPrefs.SetString(level + "LastTime", DateTime.Now.AddHours(hours).Ticks.ToString());
}
