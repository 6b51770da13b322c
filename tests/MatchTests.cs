/*
 * Drives whole matches through the menu and game scenes and checks the rules a player meets. These
 * include the search and players popups that open a one-player match, coin costs for two-player
 * and training starts, goal counting and the score that ends a match, the timed match with its
 * overtime, puck resets and speed caps, and the adaptive difficulty. Each test starts from
 * Kit.Fresh, loads scenes with Kit.Load and moves time with EngineHost frames before reading
 * state. The Goal, Touch and Near helpers at the end score a goal, place a finger at a world point
 * and compare positions with a tolerance.
 */
using Assets.Scripts;
using Assets.Scripts.Popups;
using Assets.Scripts.Shop.Bits;
using Assets.Scripts.Shop.Locations;
using Assets.Scripts.Shop.Pucks;
using Assets.Scripts.UI.Popups;
using UnityEngine;
using Xunit;

public class MatchTests
{
    [Fact]
    public void OnePlayerOneOnOneToSevenGoals()
    {
        Kit.Fresh();
        PlayerPrefs.SetString("nameOfPlayer", "Ann");
        Kit.Load("Menu");
        // The one-player button opens the search popup first. About two seconds later the Game
        // scene is loaded with the players popup shown and the game paused.
        Object.FindObjectOfType<MenuButtons>().OnePlayerButton();
        Assert.NotNull(Kit.Opened<SearchPopup>());
        EngineHost.RunFor(2.1f);
        Assert.Equal("Game", Application.loadedLevelName);
        var players = Kit.Opened<PlayersPopup>();
        Assert.Equal("Ann", players.playerNameText.text);
        Assert.Equal(PlayerNames.rival, players.rivalNameText.text);
        // The rival's name must come from the Constants.players list.
        Assert.Contains(PlayerNames.rival, Constants.players);
        Assert.True(Pause.pause);
        // The players popup holds the pause for another two seconds, then closes and releases it.
        EngineHost.RunFor(2.1f);
        Assert.Null(PopupsController.Instance.OpenedPopup);
        Assert.False(Pause.pause);

        Settings.maxScore = 3; // one on one always plays to 7
        // Six goals, one short of this mode's seven, must not open any result popup.
        for (int i = 0; i < 6; i++)
            Goal(Kit.topGoal);
        Assert.Null(PopupsController.Instance.OpenedPopup);
        Goal(Kit.topGoal);
        Assert.Equal(PopupType.OnePlayerWin, Kit.Opened<ResultPopup>().type);
        // A win in this mode is expected to leave the one-on-one difficulty at Hard.
        Assert.Equal(Settings.Difficult.Hard, Settings.difficultOneByOne);
    }

    [Fact]
    public void TwoPlayersPayOnceAndTouchesDriveBothMallets()
    {
        Kit.Fresh();
        // Nine coins pay for one two-player start: the cost of 5 leaves 4, and the next tap finds
        // too few coins and only shows NoMoneyPopup.
        Currency.Instance.AddCoins(9);
        Kit.Load("Menu");
        Kit.Tap("Menu_Start2");
        EngineHost.Frame();
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.Equal(4, Currency.Instance.CoinsCount);

        Kit.Load("Menu");
        Kit.Tap("Menu_Start2");
        EngineHost.Frame();
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.IsType<NoMoneyPopup>(PopupsController.Instance.OpenedPopup);
        Assert.Equal(4, Currency.Instance.CoinsCount);

        // Called directly, TwoPlayersButton still reaches the Game scene with the 4 coins, after
        // two frames.
        Object.FindObjectOfType<MenuButtons>().TwoPlayersButton();
        EngineHost.Frames(2);
        Assert.Equal("Game", Application.loadedLevelName);
        // Touch takes world coordinates. A finger that begins in the lower half takes the bottom
        // mallet and one in the upper half takes the top mallet; each mallet then follows its own
        // finger id.
        EngineHost.SetTouches(Touch(0, -1, -5, TouchPhase.Began), Touch(1, 1, 5, TouchPhase.Began));
        EngineHost.Frame();
        EngineHost.SetTouches(Touch(0, -2, -3, TouchPhase.Moved), Touch(1, 2, 3, TouchPhase.Moved));
        EngineHost.Frames(2);
        Near(new Vector2(-2, -3), Kit.botClub.transform.position);
        Near(new Vector2(2, 3), Kit.topClub.transform.position);
        // With only finger 0 left and dragged to y 20, the bottom mallet stops at y -0.5 instead
        // of crossing the middle.
        EngineHost.SetTouches(Touch(0, 0, 20, TouchPhase.Moved));
        EngineHost.Frames(2);
        Near(new Vector2(0, -0.5f), Kit.botClub.transform.position); // kept in its half

        // Both lift; the next finger (id 0 again) lands on the top half and must take the top mallet.
        EngineHost.SetTouches(Touch(0, 0, -1, TouchPhase.Ended), Touch(1, 2, 3, TouchPhase.Ended));
        EngineHost.Frame();
        EngineHost.SetTouches(Touch(0, 1, 5, TouchPhase.Began));
        EngineHost.Frame();
        EngineHost.SetTouches(Touch(0, -1, 4, TouchPhase.Moved));
        EngineHost.Frames(2);
        // The bottom mallet stays where it was last held, and the top one follows the reused
        // finger id to (-1, 4).
        Near(new Vector2(0, -0.5f), Kit.botClub.transform.position);
        Near(new Vector2(-1, 4), Kit.topClub.transform.position);

        // The bottom player's last goal stops play as any other match end does.
        Settings.maxScore = 1;
        // With maxScore at 1, a single goal into the top goal ends the two-player match.
        Goal(Kit.topGoal);
        Assert.Equal(PopupType.TwoPlayersWin, Kit.Opened<ResultPopup>().type);
        Assert.True(Pause.pause);
    }

    [Fact]
    public void TrainingPaysThenSettingsOneStartsFootball()
    {
        // Training costs all 5 coins here, loads the SettingsOne scene and sets Settings.training.
        Kit.Fresh();
        Currency.Instance.AddCoins(5);
        Kit.Load("Menu");
        var menu = Object.FindObjectOfType<MenuButtons>();
        menu.TrainingButton();
        EngineHost.Frame();
        Assert.Equal("SettingsOne", Application.loadedLevelName);
        Assert.Equal(0, Currency.Instance.CoinsCount);
        Assert.True(Settings.training);

        // Each tap on the difficulty Change steps both Settings.difficult and the label's place:
        // from the starting value one tap gives Hard, and a second gives Easy.
        var change = GameObject.Find("Settings_Change").GetComponent<Change>();
        Assert.Equal(Change.Value.Difficult, change.value);
        Kit.Tap(change.gameObject);
        Assert.Equal(Settings.Difficult.Hard, Settings.difficult);
        Assert.Equal(LanguageManager.Places.Hard, change.text.place);
        Kit.Tap(change.gameObject);
        Assert.Equal(Settings.Difficult.Easy, Settings.difficult);
        // The football forward button sets Settings.table to Football before loading Game.
        Kit.Tap("Settings_Forward_Football");
        EngineHost.Frame();
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.Equal(Settings.Table.Football, Settings.table);

        Kit.Load("Menu");
        // With 0 coins left, a second training attempt stays in Menu behind NoMoneyPopup.
        Object.FindObjectOfType<MenuButtons>().TrainingButton();
        EngineHost.Frame();
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.IsType<NoMoneyPopup>(PopupsController.Instance.OpenedPopup);
    }

    [Fact]
    public void MatchCountsGoalsAndEndsAtMaxScore()
    {
        Kit.Fresh();
        // Active shop indices 2, 1 and 3 map to the cosmos background, red puck and yellow mallet;
        // the bot's mallet is any other mallet sprite.
        LocationsStorage.Instance.SetActive(2);
        PuckStorage.Instance.SetActive(1);
        BitsStorage.Instance.SetActive(3);
        Settings.vsBot = true;
        Kit.Load("Game");
        var elements = Object.FindObjectOfType<ApplyGameElements>();
        Assert.Equal("Locations/cosmos", elements.bgImg.sprite.name);
        Assert.Equal("Pucks/red", elements.puckImg.sprite.name);
        Assert.Equal("Bits/yellow", elements.playerBitImg.sprite.name);
        Assert.StartsWith("Bits/", elements.botBitImg.sprite.name);
        Assert.NotEqual("Bits/yellow", elements.botBitImg.sprite.name);
        EngineHost.RunFor(2.5f);
        Assert.False(Pause.pause);

        // A goal into the top goal counts for the bottom player in Score.bot. The game pauses on
        // the next frame and resumes 1.1 s later, with the puck at (0, 1.6) in the conceding top
        // half and the bottom mallet back at (0, -6).
        Kit.puck.transform.position = new Vector3(3, -5, 0);
        Kit.topGoal.SendMessage("OnCollisionEnter2D", new Collision2D(Kit.puck.gameObject));
        Assert.Equal(1, Score.bot);
        EngineHost.Frame();
        Assert.True(Pause.pause);
        EngineHost.RunFor(1.1f);
        Assert.False(Pause.pause);
        Assert.False(Buttons.stop);
        Near(new Vector2(0, 1.6f), Kit.puck.transform.position);
        Near(new Vector2(0, -6), Kit.botClub.transform.position);
        // Seven goals into the bottom goal give the rival its seven. The result popup stores 1 and
        // 7 in ResultScore, and Score.top is reset to 0.
        for (int i = 0; i < 7; i++)
            Goal(Kit.botGoal);
        Assert.Equal(PopupType.OnePlayerLose, Kit.Opened<ResultPopup>().type);
        Assert.Equal(1, ResultScore.savedBot);
        Assert.Equal(7, ResultScore.savedTop);
        Assert.Equal(0, Score.top);
        // No interstitial follows this first finished match; the second match below is due one.
        Assert.DoesNotContain(EngineHost.Log, l => l.Contains("interstitial shown"));

        Kit.Opened<ResultPopup>().OnHomeBtnClick();
        EngineHost.Frame();
        Kit.Load("Game");
        EngineHost.RunFor(2.5f);
        for (int i = 0; i < 7; i++)
            Goal(Kit.topGoal);
        Assert.Equal(PopupType.OnePlayerWin, Kit.Opened<ResultPopup>().type);
        // Two finished matches and one win are counted, and the bottom player's goals total 8: the
        // one from the first match plus the seven from this one.
        Assert.Equal(2, PlayerPrefs.GetInt("numberOfMatches"));
        Assert.Equal(1, PlayerPrefs.GetInt("numberOfWins"));
        // Medium: 8 goals of 100 and a win of 200; level 2 at 500, the rest carried.
        Assert.Equal(2, PlayerPrefs.GetInt("level"));
        Assert.Equal(500, PlayerPrefs.GetInt("experience"));
        Assert.Contains(EngineHost.Log, l => l.Contains("interstitial shown"));
    }

    [Fact]
    public void TimerAddsOneOvertimeOnADrawThenGivesTheResult()
    {
        Kit.Fresh();
        Kit.Load("Game"); // two players: no players popup
        var timer = Object.FindObjectOfType<TimerOnGame>();
        // Runs in 0.1 s steps. After 91.5 s of a goalless match no result opens yet and the timer
        // shows 00 : 30 of overtime; 30 more seconds end it as a draw, counted as one match.
        EngineHost.RunFor(91.5f, 0.1f);
        Assert.Null(PopupsController.Instance.OpenedPopup);
        Assert.Equal("00 : 30", timer.text.text);
        EngineHost.RunFor(30, 0.1f);
        Assert.Equal(PopupType.TwoPlayersDraw, Kit.Opened<ResultPopup>().type);
        Assert.Equal(1, PlayerPrefs.GetInt("numberOfMatches"));

        Kit.Fresh();
        Settings.vsBot = true;
        Kit.Load("Game");
        // One goal into the bottom goal puts the rival ahead 1 : 0, so when time runs out after 95
        // s the match ends as a loss with no overtime.
        Kit.botGoal.SendMessage("OnCollisionEnter2D", new Collision2D(Kit.puck.gameObject));
        EngineHost.RunFor(95, 0.1f);
        Assert.Equal(PopupType.OnePlayerLose, Kit.Opened<ResultPopup>().type);
        Assert.Equal(1, ResultScore.savedTop);
    }

    [Fact]
    public void PuckSideRuleStuckResetAndSpeedCap()
    {
        Kit.Fresh();
        Kit.Load("Game");
        var body = Kit.puck.GetComponent<Rigidbody2D>();
        // After a wall hit, a puck left still at (3, -3) is kept there for 6.5 s and is put back
        // at (0, 1.6) within the next second.
        Kit.puck.SendMessage("OnCollisionEnter2D", new Collision2D(GameObject.Find("wall left")));
        Kit.puck.transform.position = new Vector3(3, -3, 0);
        EngineHost.RunFor(6.5f);
        Near(new Vector2(3, -3), Kit.puck.transform.position);
        EngineHost.RunFor(1);
        Near(new Vector2(0, 1.6f), Kit.puck.transform.position);

        Kit.puck.transform.position = new Vector3(3, -3, 0);
        EngineHost.Frame();
        // A hundred wall hits in one frame also trigger the reset, within 0.5 s.
        for (int i = 0; i < 100; i++)
            Kit.puck.SendMessage("OnCollisionEnter2D", new Collision2D(GameObject.Find("wall left")));
        EngineHost.RunFor(0.5f);
        Near(new Vector2(0, 1.6f), Kit.puck.transform.position);

        // A velocity of 60 straight down is cut to the speed's entry in Constants.PUCK_SPEEDS
        // while keeping its direction, so x stays 0.
        foreach (var speed in new[] { Settings.Speed.Slow, Settings.Speed.Fast })
        {
            Settings.speed = speed;
            body.velocity = new Vector2(0, -60);
            EngineHost.Frame();
            Assert.Equal(Constants.PUCK_SPEEDS[(int)speed], body.velocity.magnitude, 3);
            Assert.Equal(0, body.velocity.x, 3);
        }
    }

    [Fact]
    public void SmartRandomStaysWithinEasyAndHard()
    {
        // A loss at Easy stays at Easy; three wins from Easy end on Hard, and one loss from Hard
        // moves to Medium.
        Kit.Fresh();
        Settings.difficultOneByOne = Settings.Difficult.Easy;
        SmartRandom.LoseGame();
        Assert.Equal(Settings.Difficult.Easy, Settings.difficultOneByOne);
        SmartRandom.WinGame();
        SmartRandom.WinGame();
        SmartRandom.WinGame();
        Assert.Equal(Settings.Difficult.Hard, Settings.difficultOneByOne);
        SmartRandom.LoseGame();
        Assert.Equal(Settings.Difficult.Medium, Settings.difficultOneByOne);
    }


    /// <summary>
    /// Scores a goal by sending the collision message the goal listens for, then runs 1.1 s so the
    /// post-goal pause has ended before the next step.
    /// </summary>
    static void Goal(GoalEvent goal)
    {
        goal.SendMessage("OnCollisionEnter2D", new Collision2D(Kit.puck.gameObject));
        EngineHost.RunFor(1.1f);
    }

    /// <summary>
    /// Converts a world point to screen pixels for a camera centred on the origin, whose half-width
    /// is orthographicSize times the aspect. On a 1080x1920 screen with size 10, x = -1 gives
    /// (-1/5.625 + 1) / 2 * 1080 = 444, and y = -5 gives (-0.5 + 1) / 2 * 1920 = 480.
    /// </summary>
    static Touch Touch(int finger, float x, float y, TouchPhase phase)
    {
        var cam = Camera.main;
        float aspect = (float)Screen.width / Screen.height;
        return new Touch { fingerId = finger, phase = phase, position = new Vector2((x / (cam.orthographicSize * aspect) + 1) / 2 * Screen.width, (y / cam.orthographicSize + 1) / 2 * Screen.height) };
    }

    /// <summary>
    /// Compares only x and y, since the Vector3 becomes a Vector2, within 0.05 world units, and
    /// prints both points on failure.
    /// </summary>
    static void Near(Vector2 expected, Vector3 actual)
    {
        Assert.True(Vector2.Distance(expected, actual) < 0.05f, $"expected {expected.x},{expected.y}, got {actual.x},{actual.y}");
    }
}
