using System.Linq;
using Assets.Scripts.Popups;
using Assets.Scripts.UI.Popups;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BotPauseTests
{
    /// <summary>
    /// Starts a new install, loads the Game scene against the bot, and runs past the opening popup.
    /// The assert checks that play is live before the test begins. It returns the bot component
    /// held by BotFSM.
    /// </summary>
    static Bot Match()
    {
        Kit.Fresh();
        Settings.vsBot = true;
        EngineHost.Build(() => Kit.Make<AdSDK>("AdSDK"));
        Kit.Load("Game");
        EngineHost.RunFor(2.1f); // the players popup holds play for 2 s
        Assert.False(Pause.pause);
        return BotFSM.bot;
    }

    /// <summary>
    /// Teleports a body and sets its velocity, then sends OnCollisionEnter2D with the left wall as
    /// the other collider. This makes the body's collision handlers react as they would to a real
    /// contact, with no physics step needed.
    /// </summary>
    static void Hit(PauseObjects body, Vector2 at, Vector2 velocity)
    {
        body.transform.position = at;
        body.rigidbody2D.velocity = velocity;
        body.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(GameObject.Find("wall left")));
    }

    [Fact]
    public void BotReturnsToIdlePatrolsAndHitsThePuckInItsHalf()
    {
        Bot bot = Match();
        Assert.Same(BotFSM.returnToIdleState, BotFSM.CurrentState);
        EngineHost.RunFor(2);
        Assert.Same(BotFSM.idleState, BotFSM.CurrentState);
        float min = 0, max = 0;
        // Tracks the smallest and largest x the bot's target reaches over 150 frames. Both sides
        // of the patrol must reach ReturnIdleState.xBound for the assert below to pass.
        for (int i = 0; i < 150; i++)
        {
            EngineHost.Frame();
            min = Mathf.Min(min, bot.position.x);
            max = Mathf.Max(max, bot.position.x);
        }
        Assert.True(max >= ReturnIdleState.xBound && min <= -ReturnIdleState.xBound, min + " " + max);

        Vector2 club = Kit.topClub.transform.position;
        // Puts the puck still, 2 units below the bot's club in its own half. Within 0.6 s the bot
        // must switch to hitState and aim at the puck's y. For example, with the club at y 6 the
        // target y is 4.
        Hit(Kit.puck, club - new Vector2(0, 2), Vector2.zero);
        EngineHost.RunFor(0.6f);
        Assert.Same(BotFSM.hitState, BotFSM.CurrentState);
        Assert.Equal(club.y - 2, bot.position.y, 3);
    }

    [Fact]
    public void BotGuardsItsGoalOnAPredictedShotWithinItsHalf()
    {
        Bot bot = Match();
        EngineHost.RunFor(2);
        Assert.Same(BotFSM.idleState, BotFSM.CurrentState);
        for (int i = 0; i < 100 && Mathf.Abs(bot.position.x) < 3; i++)
            EngineHost.Frame(); // shoot while the patrol is at a side, clear of the shot's path
        // Shoots from the side opposite the bot. With the bot at x 3 or more the shot starts at x
        // -1.5, so the guard move is visible as a change of target x.
        float x = bot.position.x > 0 ? -1.5f : 1.5f;
        Hit(Kit.puck, new Vector2(x, -4), new Vector2(0, 3));
        EngineHost.RunFor(0.7f);
        Assert.Equal("goal top", bot.point.collider.name);
        Assert.Same(BotFSM.goalkeeperState, BotFSM.CurrentState);
        Assert.Equal(x, bot.position.x, 3);
        Assert.Equal(8.5f, bot.position.y, 3); // the goal line at y 9 held inside its half
    }

    [Fact]
    public void BotHitsFromTheCentreAfterThePlayerScores()
    {
        Bot bot = Match();
        // The player's goal is forced by sending the top goal a collision with the puck. After 1.2
        // s the bot must be in centerHitState at the asserted spot.
        Kit.topGoal.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(Kit.puck.gameObject));
        EngineHost.RunFor(1.2f);
        Assert.Same(BotFSM.centerHitState, BotFSM.CurrentState);
        Assert.Equal(1.6f, bot.position.y, 3);
        Assert.Equal(0.5f, Mathf.Abs(bot.position.x), 3);
    }

    [Fact]
    public void GoalResetsTheBotTarget()
    {
        Bot bot = Match();
        // Establishes that the target starts away from (0, 6), the club's starting point. The
        // reset can then only come from the goal, which must take effect inside SendMessage with
        // no frame run.
        Assert.NotEqual(new Vector2(0, 6), bot.position);
        Score.bot = 6;
        Kit.topGoal.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(Kit.puck.gameObject));
        Assert.Equal(new Vector2(0, 6), bot.position);
    }

    [Fact]
    public void PauseFreezesBodiesAndResumeGivesTheirSpeedBack()
    {
        Match();
        Score.top = 2;
        Score.bot = 1;
        Rigidbody2D puck = Kit.puck.rigidbody2D;
        puck.velocity = new Vector2(3, 4);
        Kit.Tap("Game_Pause");
        // The puck's position is read right after the tap. Five frames later it must be unchanged
        // and its velocity zero: the body is kinematic and frozen. Resume must give back exactly
        // (3, 4).
        Vector2 at = puck.position;
        EngineHost.Frames(5);
        Assert.True(Pause.pause && puck.isKinematic);
        Assert.Equal(Vector2.zero, puck.velocity);
        Assert.Equal(at, puck.position);
        var popup = Kit.Opened<PausePopup>();
        Assert.Equal("2", popup.topScoreText.text);
        Assert.Equal("1", popup.botScoreText.text);
        popup.OnResumeBtnClick();
        Assert.False(Pause.pause || puck.isKinematic || Buttons.stop);
        Assert.Equal(new Vector2(3, 4), puck.velocity);
        Assert.Null(PopupsController.Instance.OpenedPopup);

        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Frame();
        Assert.True(Pause.pause && puck.isKinematic);
        Assert.IsType<PausePopup>(PopupsController.Instance.OpenedPopup);
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Frame();
        Assert.False(Pause.pause);
        Assert.Equal(new Vector2(3, 4), puck.velocity);
        Assert.Null(PopupsController.Instance.OpenedPopup);
    }

    [Fact]
    public void EveryThirdPauseShowsAnInterstitial()
    {
        Match();
        var ngui = Kit.Make<ButtonsNGUI>("ngui");
        int Shown() => EngineHost.Log.Count(l => l.Contains("interstitial shown"));
        int Asked() => EngineHost.Log.Count(l => l == "SDKProxyNew.ShowIntersisialAd");
        for (int i = 1; i <= 6; i++)
        {
            if (i == 3)
                ngui.PauseButtonOnClick();
            else
                Kit.Tap("Game_Pause");
            Assert.True(Pause.pause);
            Kit.Opened<PausePopup>().OnResumeBtnClick();
            // Integer division gives the expected count of ads. With i 1 and 2 the count is 0,
            // with 3 to 5 it is 1, and with 6 it is 2. The third pause goes through ButtonsNGUI
            // rather than the tap, so both pause paths feed the same count.
            Assert.Equal(i / 3, Shown());
            Assert.Equal(i / 3, Asked()); // one request on each third pause
            if (i == 3)
                EngineHost.RunFor(30); // AdSDK preloads the next interstitial
        }
    }

    [Fact]
    public void ExitLeavesForTheMenuOrAsksDuringAChampionship()
    {
        Match();
        Kit.Make<ButtonsNGUI>("ngui").PauseButtonOnClick();
        Kit.Opened<PausePopup>().OnExitBtnClick();
        EngineHost.Frame();
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.False(Pause.pause);

        // A second Match() resets everything again, including the loaded scene, before the
        // championship case.
        Match();
        Settings.championship = true; // only the exit reads it
        Kit.Tap("Game_Pause");
        Kit.Opened<PausePopup>().OnExitBtnClick();
        EngineHost.Frame();
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.IsType<ExitChampionshipPopup>(PopupsController.Instance.OpenedPopup);
    }

    [Fact]
    public void MaxScoreGoesDownOnlyToOneAboveTheLead()
    {
        Kit.Fresh();
        MaxScoreSettings max = null;
        EngineHost.Build(() => max = Kit.Add<MaxScoreSettings>(Kit.Make<Text>("max").gameObject));
        Score.top = 4;
        Score.bot = 2;
        // Four decrements starting from 7, with the scores at 4 and 2, go 7, 6, 5, 5, 5. The limit
        // stops at 5, one above the higher score. The increment then shows 6 both in the setting
        // and in the Text.
        for (int i = 0; i < 4; i++)
            max.DecScore();
        Assert.Equal(5, Settings.maxScore);
        max.IncScore();
        Assert.Equal(6, Settings.maxScore);
        Assert.Equal("6", max.GetComponent<Text>().text);
    }
}
