/*
 * Drives a cricket match from innings setup to quitting. It picks the batting and bowling sides
 * and plays a timed intro of the openers. It records each delivery's runs, extras and wickets into
 * the shared CONTROLLER team data, and moves the player between score cards, ball play, wicket
 * views and the end screens. Most steps are chained with Invoke or coroutines, so each stage
 * schedules the next after fadeTime or BatsmanEntryTime. The integer fields action, introAction,
 * bowlingControl and userAction form a small state machine that the keyboard and touch handlers
 * read to decide what a key or tap does.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using System;
[System.Serializable]
public class GameModel : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other components can reach the live controller; the last GameModel to wake
    /// is the one stored.
    /// </summary>
    public static GameModel instance;
    /// <summary>
    /// Score, extras and overs texts, rebuilt by NewInnings and after each ball; a fresh innings
    /// gives ScoreStr "0/0" and ExtraStr "Extras 0".
    /// </summary>
    public static string ScoreStr;
    public static string ExtraStr;
    public static string OversStr;
    /// <summary>
    /// True while the pause screen is up; the S-key score-card shortcuts and touch skipping are
    /// ignored while it is set.
    /// </summary>
    public static bool isGamePaused;
    /// <summary>
    /// Seconds that each intro shot and each batsman entry or exit view is held before the chain
    /// moves on.
    /// </summary>
    public int BatsmanEntryTime = 3;
    /// <summary>
    /// Duration in seconds of every FadeView fade, and also the delay before the step after a fade
    /// is invoked.
    /// </summary>
    public float fadeTime = 0.2F;
    /// <summary>
    /// Gates the Escape-key pause; cleared during intros, animations, wicket views and over breaks,
    /// and set again while a ball is in play.
    /// </summary>
    bool CanPauseGame;
    bool IntroOpeners;
    /// <summary>
    /// Index in the batting team's PlayerList of the latest batsman to come in; it points at the
    /// non-striker after the intro and goes up by one on each wicket.
    /// </summary>
    int NewBatsmanIndex;
    int PowerPlayOver = 0;
    /// <summary>
    /// Index of the current valid ball within the over, or -1 before the first one; it reaches 5 on
    /// the sixth valid ball, which is when CheckForOverComplete ends the over.
    /// </summary>
    int currentBall = -1;
    /// <summary>
    /// Runs plus extras conceded in the current over; the maiden and over achievement checks read
    /// it before NewOver clears it.
    /// </summary>
    int runsScoredInOver;
    /// <summary>
    /// Marks the current ball as a wicket, so AnimationCompleted takes the batsman exit path
    /// instead of going on to the next ball.
    /// </summary>
    bool IsWicketBall;
    int batsmanOutIndex;
    bool gameQuit;
    bool inningsCompleted;
    /// <summary>
    /// Screen state read by the input and pause logic: 0 batting card, 1 bowling card, 2 new
    /// batsman view held, 3 dismissed batsman view held, 4 bowling controls, 5 shot enabled, 6
    /// running enabled, -1 none of these.
    /// </summary>
    int action;
    /// <summary>
    /// Bowling input step: 0 waits for speed, 1 waits for angle, 2 means the delivery was sent.
    /// </summary>
    int bowlingControl = -1;
    /// <summary>
    /// 10 makes Update read touch drags as batsman movement and 11 reads a swipe as a shot; -1
    /// reads neither. It is only acted on outside the editor.
    /// </summary>
    int userAction = -1;
    Vector2 TouchInitPos;
    Vector2 TouchEndPos;
    int selectedAngle;
    protected bool isTouchEnded;
    /// <summary>
    /// Intro step: 0 ground preview, 1 first opener's entry, 2 non-striker focus, -1 no intro step
    /// pending.
    /// </summary>
    protected int introAction = -1;
    protected bool shotCompleted;
    protected float touchInitTime;
    /// <summary>
    /// Seconds after the recorded touch time before DetectBatsmanShot treats the touch as a
    /// finished shot.
    /// </summary>
    protected float shotTimeLimit = 0.2F;
    protected int SlogOverValue;
    /// <summary>
    /// Wickets credited to the bowler in the current over; run outs are not counted.
    /// UpdateOverCompleteResult clears it.
    /// </summary>
    protected int WicketsInOver;
    /// <summary>
    /// Keeps the 20-runs-in-an-over achievement to one push per over; NewOver clears it.
    /// maxWidesReached does the same for the three-wides award, but only ResetVariables clears it.
    /// </summary>
    bool maxRunsReached;
    bool maxWidesReached;
    SpriteText SkipText;
    protected string username;

    /// <summary>
    /// Registers the singleton and, if the GUI object exists, moves the skip prompt into view with
    /// empty text. It also requests the user name when CONTROLLER.postToFB is set and a
    /// FacebookIntegrator instance exists.
    /// </summary>
    protected virtual void Awake()
    {
        instance = this;
        GameObject go;
        go = GameObject.Find("GUIContainer/14_skiptext");
        if (go != null)
        {
            go.transform.localPosition = CONTROLLER.SHOWPOS;
            SkipText = (SpriteText)go.GetComponent("SpriteText");
            SkipText.Text = string.Empty;
        }
        if (CONTROLLER.postToFB == true && FacebookIntegrator.instance != null) FacebookIntegrator.instance.GetUserName();
    }

    /// <summary>
    /// Waits one second, then has every screen and control register its listeners, and only after
    /// that calls StartGame, so all of them are in place when the innings setup begins.
    /// </summary>
    protected virtual IEnumerator Start()
    {
        yield return new WaitForSeconds(1.0F);
        BattingScoreCard.instance.addEventListener();
        BowlingScoreCard.instance.addEventListener();
        Scoreboard.instance.addEventListener();
        PreviewScreen.instance.addEventListener();
        BattingControls.instance.addEventListener();
        AnimationScreen.instance.addEventListener();
        TargetScreen.instance.addEventListener();
        PauseGameScreen.instance.addEventListener();
        GameOverScreen.instance.addEventListener();
        BowlingControls.instance.addEventListener();
        StartGame();
    }

    public virtual void StartGame()
    {
        // In the editor, the selected overs entry is overwritten with 1, so matches run there last
        // a single over.
        if (Application.isEditor == true) CONTROLLER.Overs[CONTROLLER.oversSelectedIndex] = 1;
        CONTROLLER.totalOvers = CONTROLLER.Overs[CONTROLLER.oversSelectedIndex];
        // Power play covers the first 30 percent of the overs, rounded down. Slog overs start at
        // totalOvers minus 20 percent, rounded down. For 20 overs that gives 6 and 16, and for 1
        // over it gives 0 and 1. GetOverStr compares completed overs with both values.
        PowerPlayOver = (int)(Mathf.Floor(CONTROLLER.totalOvers * 0.3f));
        SlogOverValue = (int)(CONTROLLER.totalOvers - Mathf.Floor(CONTROLLER.totalOvers * 0.2f));
        // Innings 0 is the first innings; 1 marks the chase in NewInnings, CheckForInningsComplete
        // and GetOverStr.
        CONTROLLER.currentInnings = 0;
        ResetVariables();
    }

    /// <summary>
    /// Clears the per-match ball, wicket and achievement-streak state, then starts the innings.
    /// NewInnings does not clear these achievement counters itself.
    /// </summary>
    public virtual void ResetVariables()
    {
        CanPauseGame = false;
        IntroOpeners = false;
        NewBatsmanIndex = 0;
        currentBall = -1;
        runsScoredInOver = 0;
        IsWicketBall = false;
        batsmanOutIndex = -1;
        inningsCompleted = false;
        action = -1;
        WicketsInOver = 0;
        NewBatsmanIndex = 0;

        //for needed achievement
        AchievementList.totalFours = 0;
        AchievementList.totalSixes = 0;
        AchievementList.continousFours = 0;
        AchievementList.continousSixes = 0;
        AchievementList.continousWickets = 0;
        AchievementList.noBalls = 0;
        AchievementList.wideBalls = 0;
        maxWidesReached = false;

        NewInnings();
    }

    /// <summary>
    /// Chooses the sides from currentInnings and meFirstBatting: in innings 0 the user's team bats
    /// when meFirstBatting is 1, and the roles swap in innings 1. It then zeroes the batting side's
    /// totals and each player's batting and bowling figures, resets ends and over counters,
    /// rebuilds the score strings and starts the ground preview.
    /// </summary>
    public virtual void NewInnings()
    {
        if (CONTROLLER.currentInnings == 0)
        {
            Scoreboard.instance.ShowTargetScreen(false);
            if (CONTROLLER.meFirstBatting == 1)
            {
                CONTROLLER.BattingTeamIndex = CONTROLLER.myTeamIndex;
                CONTROLLER.BowlingTeamIndex = CONTROLLER.opponentTeamIndex;
            }
            else
            {
                CONTROLLER.BattingTeamIndex = CONTROLLER.opponentTeamIndex;
                CONTROLLER.BowlingTeamIndex = CONTROLLER.myTeamIndex;
            }
        }
        else
        {
            if (CONTROLLER.meFirstBatting == 1)
            {
                CONTROLLER.BattingTeamIndex = CONTROLLER.opponentTeamIndex;
                CONTROLLER.BowlingTeamIndex = CONTROLLER.myTeamIndex;
            }
            else
            {
                CONTROLLER.BattingTeamIndex = CONTROLLER.myTeamIndex;
                CONTROLLER.BowlingTeamIndex = CONTROLLER.opponentTeamIndex;
            }
            Scoreboard.instance.ShowTargetScreen(true);
        }

        CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].currentMatchScores = 0;
        CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].currentMatchBalls = 0;
        CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].currentMatchWickets = 0;
        CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].currentMatchExtras = 0;
        // The loop runs over the batting side's player count but also indexes the bowling side's
        // PlayerList with the same i, so both lists must be at least that long.
        int playerCount = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList.Length;
        for (int i = 0; i < playerCount; ++i)
        {
            CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[i].BatsmanList.Status = string.Empty;
            CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[i].BatsmanList.RunsScored = 0;
            CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[i].BatsmanList.BallsPlayed = 0;
            CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[i].BatsmanList.Fours = 0;
            CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[i].BatsmanList.Sixes = 0;
            CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[i].BatsmanList.FOW = 0;

            // ConfidenceVal is the live value raised by IncreaseConfidenceLevel; ConfidenceLevel
            // is the starting value it returns to at each innings.
            CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[i].ConfidenceVal = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[i].ConfidenceLevel;
            CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[i].reachedHalfCentury = false;
            CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[i].reachedCentury = false;

            CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[i].BowlerList.RunsGiven = 0;
            CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[i].BowlerList.BallsBowled = 0;
            CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[i].BowlerList.Maiden = 0;
            CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[i].BowlerList.Wicket = 0;

            CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[i].BowlerList.maxBallInMatch = 0;
            CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[i].BowlerList.WicketsInBallCount = 0;
            CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[i].ConfidenceVal = CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[i].ConfidenceLevel;
            CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[i].reachedHalfCentury = false;
            CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[i].reachedCentury = false;
        }

        CONTROLLER.RunRate = 0;
        CONTROLLER.NewOver = true;
        // Players 0 and 1 open the batting, and the keeper index is taken from the bowling team's
        // KeeperIndex.
        CONTROLLER.StrikerIndex = 0;
        CONTROLLER.NonStrikerIndex = 1;
        CONTROLLER.wicketKeeperIndex = CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].KeeperIndex;
        CONTROLLER.RunsInAOver = 0;
        CONTROLLER.WideInAOver = 0;
        CONTROLLER.DotInAOver = 0;

        CONTROLLER.BattingTeamName = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].teamName;
        CONTROLLER.BowlingTeamName = CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].teamName;

        ScoreStr = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].currentMatchScores + "/" + CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].currentMatchWickets;
        ExtraStr = "Extras " + CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].currentMatchExtras;
        // GetOverStr also sets the power play and slog flags and the run rates as a side effect,
        // so it runs here after the ball count has been zeroed.
        OversStr = GetOverStr() + "(" + CONTROLLER.totalOvers + ")";

        GroundController.instance.NewInnings();
        //For customized fielding
        GroundController.instance.ResetFielders();
        ShowGroundPreview();
    }

    /// <summary>
    /// Starts the intro chain. Each step sets introAction and schedules StopIntro after
    /// BatsmanEntryTime, and StopIntro dispatches on introAction to the next step: 0 to
    /// BatsmanEntry, 1 to AfterBatsmanEntry, 2 to IntroCompleted. Invoke finds methods by name, so
    /// renaming an invoked method breaks the chain without a compile error.
    /// </summary>
    public virtual void ShowGroundPreview()
    {
        introAction = 0;
        GroundController.instance.IntroOpeners();
        Invoke("StopIntro", BatsmanEntryTime);
    }

    /// <summary>
    /// Shows the record of the batsman at NewBatsmanIndex, which is 0 at this point, marks him not
    /// out and zooms the camera to his entry.
    /// </summary>
    void BatsmanEntry()
    {
        introAction = 1;
        CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[NewBatsmanIndex].BatsmanList.Status = "not out";
        BatsmanRecord.instance.UpdateRecord(CONTROLLER.BattingTeamIndex, NewBatsmanIndex);
        BatsmanRecord.instance.Hide(false);
        GroundController.instance.ZoomToBatsmanEntry();
        Invoke("StopIntro", BatsmanEntryTime);
    }

    /// <summary>
    /// Runs as a coroutine. introAction is -1 during the one-second wait, so a tap or Escape in
    /// that window does not skip the intro, and the chain continues to FocusToNonStriker.
    /// </summary>
    IEnumerator AfterBatsmanEntry()
    {
        introAction = -1;
        IntroOpeners = true;
        GroundController.instance.RotateToNonStriker();
        BatsmanRecord.instance.FadeRecord(0, 1);
        yield return new WaitForSeconds(1);
        FocusToNonStriker();
    }

    /// <summary>
    /// Switches the record panel to the non-striker and leaves NewBatsmanIndex on him, so the first
    /// wicket brings in index 2.
    /// </summary>
    void FocusToNonStriker()
    {
        introAction = 2;
        GroundController.instance.FocusToNonStriker();
        NewBatsmanIndex = CONTROLLER.NonStrikerIndex;
        CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[NewBatsmanIndex].BatsmanList.Status = "not out";
        BatsmanRecord.instance.UpdateRecord(CONTROLLER.BattingTeamIndex, NewBatsmanIndex);
        BatsmanRecord.instance.FadeRecord(1, 1);
        Invoke("StopIntro", BatsmanEntryTime);
    }

    /// <summary>
    /// Final intro step, also reached directly when the intro is skipped. It sets the openers and
    /// NewBatsmanIndex again, so a skip from either skippable step leaves the same state. It then
    /// resets both score cards, fades in and calls IntroOver after fadeTime.
    /// </summary>
    void IntroCompleted()
    {
        introAction = -1;
        CONTROLLER.StrikerIndex = 0;
        CONTROLLER.NonStrikerIndex = 1;
        NewBatsmanIndex = CONTROLLER.NonStrikerIndex;
        CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[CONTROLLER.StrikerIndex].BatsmanList.Status = "not out";
        CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[CONTROLLER.NonStrikerIndex].BatsmanList.Status = "not out";
        BattingScoreCard.instance.ResetBattingCard();
        BowlingScoreCard.instance.ResetBowlingCard();
        BowlingScoreCard.instance.OverCompleted();
        Scoreboard.instance.NewOver();
        FadeView.instance.Hide(false);
        FadeView.instance.FadeIn(fadeTime);
        Invoke("IntroOver", fadeTime);
    }

    /// <summary>
    /// Hides the record panel and shows the batting card with action 0. From there the S key leads
    /// through the bowling card to ShowScoreCard and the first ball.
    /// </summary>
    public virtual void IntroOver()
    {
        BatsmanRecord.instance.Hide(true);
        GroundController.instance.IntroCompleted();
        ShowBattingScoreCard();
        FadeView.instance.FadeOut(fadeTime);
        Invoke("HideFadeView", fadeTime);
    }

    public virtual void HideFadeView() => FadeView.instance.Hide(true);

    public virtual void StopIntro()
    {
        if (introAction == 0)
        {
            BatsmanEntry();
            return;
        }
        if (introAction == 1)
        {
            StartCoroutine(AfterBatsmanEntry());
            return;
        }
        if (introAction == 2)
        {
            IntroCompleted();
            return;
        }
    }

    /// <summary>
    /// Does nothing once the game is quitting. Otherwise, each frame it places the confidence meter
    /// using the camera position and handles keys and touches. On devices it also runs the drag or
    /// swipe detection chosen by userAction when the user's team bats.
    /// </summary>
    protected virtual void Update()
    {
        if (gameQuit == true) return;
        Vector3 pos = GroundController.instance.UpdateCameraPosition();
        Scoreboard.instance.PositionConfidenceLevel(pos);
        GetKeyBoardInput();
        // In the editor touch detection is skipped, and the keyboard handler drives input there.
        if (!Application.isEditor)
        {
            switch (userAction)
            {
                case (10):
                    if (CONTROLLER.BattingTeamIndex == CONTROLLER.myTeamIndex) DetectBatsmanMove();
                    break;
                case (11):
                    if (CONTROLLER.BattingTeamIndex == CONTROLLER.myTeamIndex) DetectBatsmanShot();
                    break;
            }
        }
        // Actions 2 and 3 and intro steps 1 and 2 are exactly the states that a tap or Escape can
        // skip, so the prompt appears only then.
        if (action == 2 || action == 3 || introAction == 1 || introAction == 2)
        {
            SkipText.Text = "Tap to continue";
        }
        else if (SkipText != null) SkipText.Text = string.Empty;
    }

    /// <summary>
    /// action 0 lets the S key move on to the bowling card. While paused, the action is left as it
    /// was so that resuming restores the right controls.
    /// </summary>
    public virtual void ShowBattingScoreCard()
    {
        if (!isGamePaused) action = 0;
        BattingScoreCard.instance.UpdateScoreCard();
        BattingScoreCard.instance.Hide(false);
    }

    /// <summary>
    /// Leaves the score cards. Mid-innings, it lays out the fielding side and bowls the next ball.
    /// After the innings, it hides the play screens and opens the target screen after innings 0 or
    /// the game over screen after innings 1.
    /// </summary>
    public virtual void ShowScoreCard()
    {
        if (inningsCompleted == false)
        {
            // FieldersArray maps a fielder slot to a player index: slot 0 is the keeper, slot 10
            // the current bowler, and slots 1 to 9 the rest in list order. With keeper 4 and
            // bowler 9 in an 11-player side it becomes 4,0,1,2,3,5,6,7,8,10,9. WicketBall uses it
            // to turn a catcher slot into a player.
            CONTROLLER.FieldersArray = new int[11];
            CONTROLLER.FieldersArray[0] = CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].KeeperIndex;
            CONTROLLER.FieldersArray[10] = CONTROLLER.CurrentBowlerIndex;

            int fielderIndex = 0;
            int playerCount = CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList.Length;
            for (int i = 0; i < playerCount; ++i)
            {
                if (i != CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].KeeperIndex && i != CONTROLLER.CurrentBowlerIndex)
                {
                    ++fielderIndex;
                    CONTROLLER.FieldersArray[fielderIndex] = i;
                }
            }
            action = -1;
            CanPauseGame = true;
            BowlingScoreCard.instance.ContinueSelected();
            Scoreboard.instance.UpdateScoreCard();
            BowlNextBall();
        }
        else
        {
            action = -1;
            if (CONTROLLER.currentInnings == 0)
            {
                Scoreboard.instance.Hide(true);
                PreviewScreen.instance.Hide(true);
                BowlingControls.instance.Hide(true);
                BattingControls.instance.Hide(true);
                TargetScreen.instance.Hide(false);
            }
            else
            {
                Scoreboard.instance.Hide(true);
                PreviewScreen.instance.Hide(true);
                BowlingControls.instance.Hide(true);
                BattingControls.instance.Hide(true);
                GameOverScreen.instance.Hide(false);
            }
        }
    }

    /// <summary>
    /// Resets per-ball flags and loads the striker and bowler traits into CONTROLLER. It then hands
    /// the ball to GroundController, with the user as batter or bowler depending on which side the
    /// user's team is on.
    /// </summary>
    public virtual void BowlNextBall()
    {
        NewBall();
        SetGameData();
        if (CONTROLLER.BattingTeamIndex == CONTROLLER.myTeamIndex)
        {
            GroundController.instance.BowlNextBall("user", "computer");
        }
        else
        {
            GroundController.instance.BowlNextBall("computer", "user");
        }
    }

    void NewBall()
    {
        // The bowler's ball after two wickets on his successive balls is a hat-trick ball.
        // IsWicketBall is set again only by WicketBall.
        CONTROLLER.HattrickBall = CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[CONTROLLER.CurrentBowlerIndex].BowlerList.WicketsInBallCount == 2;
        batsmanOutIndex = -1;
        IsWicketBall = false;
        // shotCompleted is cleared so DetectBatsmanShot accepts one new swipe for this ball.
        shotCompleted = false;
        CanPauseGame = true;
        Scoreboard.instance.Hide(false);
        PreviewScreen.instance.Hide(false);
    }

    /// <summary>
    /// Maps the one-letter hand codes to words; any other code leaves the previous striker or
    /// bowler hand in place. int.Parse throws a FormatException if bowlingType is not a whole
    /// number.
    /// </summary>
    void SetGameData()
    {
        BatsmenInfo batsmen = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[CONTROLLER.StrikerIndex].BatsmanList;
        if (batsmen.BattingHand == "L") CONTROLLER.StrikerHand = "left";
        else if (batsmen.BattingHand == "R") CONTROLLER.StrikerHand = "right";

        BowlerInfo bowler = CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[CONTROLLER.CurrentBowlerIndex].BowlerList;
        if (bowler.BowlingHand == "L") CONTROLLER.BowlerHand = "left";
        else if (bowler.BowlingHand == "R") CONTROLLER.BowlerHand = "right";
        CONTROLLER.BowlerType = int.Parse(CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[CONTROLLER.CurrentBowlerIndex].BowlerList.bowlingType);
    }

    /// <summary>
    /// With show true, it opens the bowling controls with action 4; when the user bowls, it also
    /// sets bowlingControl to 0 so the next S key or blocker tap locks the speed. With show false,
    /// it closes the controls and, in the chase, leaves the strip showing the target.
    /// </summary>
    public virtual void ShowBowlingInterface(bool show)
    {
        if (gameQuit == true) return;
        if (show == true)
        {
            if (CONTROLLER.isConfidenceLevel == true) Scoreboard.instance.HideConfidence(false);
            BowlingControls.instance.ShowBlocker();
            if (CONTROLLER.BowlingTeamIndex == CONTROLLER.myTeamIndex) bowlingControl = 0;
            action = 4;
            Scoreboard.instance.HideStrip(false);
            Scoreboard.instance.BowlerToBatsman();
            BowlingControls.instance.Hide(false);
            BowlingControls.instance.ActivateBowlingControls();
        }
        else
        {
            action = -1;
            if (CONTROLLER.currentInnings == 1)
            {
                Scoreboard.instance.HideStrip(false);
                Scoreboard.instance.TargetToWin();
            }
            else Scoreboard.instance.HideStrip(true);
            BowlingControls.instance.Hide(true);
        }
    }

    /// <summary>
    /// Records one delivery. validBall 1 makes it count toward the over, and canCountBall 1 makes
    /// it a ball faced by the batsman. runsScored goes to batsman, bowler and team, while extraRun
    /// goes to bowler, team and extras. A wicket then goes to WicketBall, a boundary to an
    /// animation, and anything else to strike rotation and CheckForOverComplete. A one-run wide
    /// (validBall 0, canCountBall 0, extraRun 1) adds one to team, extras and bowler without using
    /// up a ball.
    /// </summary>
    public virtual void UpdateCurrentBall(int validBall, int canCountBall, int runsScored, int extraRun, int batsmanID, int isWicket, int wicketType, int bowlerID, int catcherID, int batsmanOut, bool isBoundary)
    {
        // The strip is hidden before the quit check, so it closes even while the game is quitting.
        Scoreboard.instance.HideStrip(true);
        if (gameQuit == true) return;
        // Confidence is raised before the strike rotation below, so it goes to the batsman who
        // faced this ball.
        if (CONTROLLER.isConfidenceLevel == true) IncreaseConfidenceLevel(runsScored);
        // Turns the run control off as soon as the ball's result arrives.
        EnableRun(false);
        if (validBall == 1)
        {
            ++currentBall;
            CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].currentMatchBalls += 1;
            CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[bowlerID].BowlerList.BallsBowled += 1;
            // ballUpdate holds per-ball text indexed by currentBall; WicketBall overwrites this
            // entry with W on a valid wicket ball.
            CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].ballUpdate[currentBall] = string.Empty + (runsScored + extraRun);
        }
        if (canCountBall == 1) CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[batsmanID].BatsmanList.BallsPlayed += 1;

        // A ball that counts for the batsman with an extra is tallied as a no-ball. A ball that
        // does not count but carries an extra is tallied as a wide.
        if (canCountBall == 1 && extraRun == 1) AchievementList.noBalls++;
        else if (canCountBall == 0 && extraRun > 0) AchievementList.wideBalls++;

        CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[bowlerID].BowlerList.RunsGiven += runsScored;
        CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].currentMatchScores += runsScored;
        CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[batsmanID].BatsmanList.RunsScored += runsScored;
        CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[bowlerID].BowlerList.RunsGiven += extraRun;
        CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].currentMatchScores += extraRun;
        CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].currentMatchExtras += extraRun;
        runsScoredInOver += runsScored;
        runsScoredInOver += extraRun;
        // A dot ball needs neither runs nor extras. A ball that carries extras but is not counted
        // for the batsman adds to the over's wide count.
        if (runsScored == 0 && extraRun == 0) CONTROLLER.DotInAOver++;
        if (extraRun > 0 && canCountBall == 0) CONTROLLER.WideInAOver++;
        ScoreStr = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].currentMatchScores + "/" + CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].currentMatchWickets;
        ExtraStr = "Extras " + CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].currentMatchExtras;
        OversStr = GetOverStr() + "(" + CONTROLLER.totalOvers + ")";
        // A ball that takes no wicket ends the bowler's run of wickets on successive balls.
        if (isWicket == 0) CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[bowlerID].BowlerList.WicketsInBallCount = 0;
        if (isWicket == 1)
        {
            // A wicket ends any run of consecutive boundaries for the achievement streaks.
            WicketBall(validBall, batsmanID, wicketType, bowlerID, catcherID, batsmanOut);
            AchievementList.continousFours = 0;
            AchievementList.continousSixes = 0;
        }
        else if (isBoundary == true)
        {
            // Boundary balls only start an animation here. Over progress then waits for
            // AnimationCompleted, which calls CheckForOverComplete when the ball was not a wicket.
            BattingScoreCard.instance.UpdateScoreCard();
            BowlingScoreCard.instance.UpdateScoreCard();
            if (runsScored == 4)
            {
                CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[batsmanID].BatsmanList.Fours += 1;
                InitAnimation(0);

                AchievementList.totalFours++;
                AchievementList.continousFours++;
                AchievementList.continousSixes = 0;
                AchievementList.continousWickets = 0;
            }
            else if (runsScored == 6)
            {
                CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[batsmanID].BatsmanList.Sixes += 1;
                InitAnimation(1);

                AchievementList.totalSixes++;
                AchievementList.continousSixes++;
                AchievementList.continousFours = 0;
                AchievementList.continousWickets = 0;
            }
            Scoreboard.instance.UpdateScoreCard();
        }
        else
        {
            AchievementList.continousFours = 0;
            AchievementList.continousSixes = 0;
            AchievementList.continousWickets = 0;
            BattingScoreCard.instance.UpdateScoreCard();
            BowlingScoreCard.instance.UpdateScoreCard();
            // Odd runs cross the batsmen, so 1 or 3 swaps striker and non-striker, while 0 and 2
            // leave them where they are. NewOver swaps them again at the end of an over.
            if (runsScored == 1 || runsScored == 3)
            {
                int temp = CONTROLLER.StrikerIndex;
                CONTROLLER.StrikerIndex = CONTROLLER.NonStrikerIndex;
                CONTROLLER.NonStrikerIndex = temp;
            }
            CheckForOverComplete();
            Scoreboard.instance.UpdateScoreCard();
        }

        // Lifetime profile totals: batting figures when the user's team bats, bowling figures
        // otherwise. Wickets count only for wicketType below 4, which leaves out run outs (type
        // 4). Any ball with validBall 0 counts as an extra bowled.
        if (CONTROLLER.myTeamIndex == CONTROLLER.BattingTeamIndex)
        {
            UserProfileList.RunsScored = UserProfileList.RunsScored + runsScored;
            if (validBall == 1) UserProfileList.BallsFaced = UserProfileList.BallsFaced + 1;
            if (runsScored == 6) UserProfileList.Sixes = UserProfileList.Sixes + 1;
            if (runsScored == 4) UserProfileList.Fours = UserProfileList.Fours + 1;
        }
        else
        {
            UserProfileList.RunsGiven = UserProfileList.RunsGiven + runsScored;
            if (validBall == 1) UserProfileList.BallsBowled = UserProfileList.BallsBowled + 1;
            if (isWicket == 1 && wicketType < 4) UserProfileList.WicketsTaken = UserProfileList.WicketsTaken + 1;
            if (validBall == 0) UserProfileList.ExtrasBowled = UserProfileList.ExtrasBowled + 1;
        }
    }

    /// <summary>
    /// Both sound helpers do nothing after the game starts quitting or when no sound controller is
    /// set.
    /// </summary>
    public virtual void PlayCommentarySound(string SoundType)
    {
        if (gameQuit == true) return;
        if ((CONTROLLER.sndController != null)) CONTROLLER.sndController.PlayCommentarySnd(SoundType);
    }

    public virtual void PlayGameSound(string SoundType)
    {
        if (gameQuit == true) return;
        if ((CONTROLLER.sndController != null)) CONTROLLER.sndController.PlayGameSnd(SoundType);
    }

    /// <summary>
    /// Applies a dismissal. It brings in the next batsman, stores the fall-of-wicket score and
    /// writes the dismissal text. It credits the bowler for every type except run out, places the
    /// new batsman at the right end and picks the wicket animation. catcherID is a fielder slot for
    /// catches; for run outs it gives the end of the wicket, 0 for the striker's end and 1 for the
    /// non-striker's end.
    /// </summary>
    void WicketBall(int validBall, int batsmanID, int wicketType, int bowlerID, int catcherID, int batsmanOut)
    {
        CanPauseGame = false;
        NewBatsmanIndex++;
        // After the last batsman the index passes the end of PlayerList, so the status write is
        // skipped.
        if (NewBatsmanIndex < CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList.Length)
            CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[NewBatsmanIndex].BatsmanList.Status = "not out";
        batsmanOutIndex = batsmanOut;
        IsWicketBall = true;
        if (validBall == 1) CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].ballUpdate[currentBall] = "W";
        CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].currentMatchWickets++;
        // UpdateCurrentBall adds this ball's runs before calling here, so the fall-of-wicket score
        // includes them.
        CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[batsmanOut].BatsmanList.FOW = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].currentMatchScores;

        // A run out breaks the bowler's run of wickets on successive balls. It is not credited to
        // him and not counted in WicketsInOver.
        if (wicketType == 4)
        {
            CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[bowlerID].BowlerList.WicketsInBallCount = 0;
            CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[batsmanOut].BatsmanList.Status = "run out";
        }
        else
        {
            WicketsInOver++;
            AchievementList.continousWickets++;
            CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[bowlerID].BowlerList.Wicket += 1;
            // WicketsInBallCount counts the bowler's wickets on successive balls. NewBall turns a
            // count of 2 into the hat-trick flag, and UpdateCurrentBall clears the count on a ball
            // without a wicket.
            CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[bowlerID].BowlerList.WicketsInBallCount += 1;

            if (wicketType == 1)
            {
                CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[batsmanOut].BatsmanList.Status = "b " + CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[bowlerID].PlayerName.ToUpper();
            }
            else if (wicketType == 2)
            {
                CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[batsmanOut].BatsmanList.Status = "lbw " + CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[bowlerID].PlayerName.ToUpper();
            }
            else if (wicketType == 3)
            {
                // catcherID arrives as a fielder slot and is turned into a player index through
                // the FieldersArray built in ShowScoreCard. When that index equals the bowler, the
                // dismissal is caught and bowled.
                catcherID = CONTROLLER.FieldersArray[catcherID];
                if (bowlerID == catcherID)
                {
                    CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[batsmanOut].BatsmanList.Status = "c & b " + CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[bowlerID].PlayerName.ToUpper();
                }
                else
                {
                    string bowlerName = GetBowlerName(bowlerID);
                    CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[batsmanOut].BatsmanList.Status = "ct off b " + CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[bowlerID].PlayerName.ToUpper();
                }
            }
        }

        //out player status; once all out no batsman comes in, so the ends keep valid indices
        if (!CheckForAllOut()) if (wicketType == 4)
        {
            //Striker end runout
            if (catcherID == 0 && batsmanOut == CONTROLLER.StrikerIndex)
            {
                // Run out at the striker's end with the striker out, so the new batsman takes
                // strike. In the next case the striker is run out at the other end: the old
                // non-striker, who reached the striker's end, takes strike and the new batsman
                // goes to the far end.
                CONTROLLER.StrikerIndex = NewBatsmanIndex;
            }
            //Non Striker end runout
            else if (catcherID == 1 && batsmanOut == CONTROLLER.StrikerIndex)
            {
                CONTROLLER.StrikerIndex = CONTROLLER.NonStrikerIndex;
                CONTROLLER.NonStrikerIndex = NewBatsmanIndex;
            }
            else if (catcherID == 0 && batsmanOut == CONTROLLER.NonStrikerIndex)
            {
                CONTROLLER.NonStrikerIndex = CONTROLLER.StrikerIndex;
                CONTROLLER.StrikerIndex = NewBatsmanIndex;
            }
            else if (catcherID == 1 && batsmanOut == CONTROLLER.NonStrikerIndex)
            {
                CONTROLLER.NonStrikerIndex = NewBatsmanIndex;
            }
        }
        //other dismissals
        else
        {
            // For every other dismissal the new batsman simply takes the place of whichever
            // batsman is out.
            if (batsmanOut == CONTROLLER.StrikerIndex)
            {
                CONTROLLER.StrikerIndex = NewBatsmanIndex;
            }
            else if (batsmanOut == CONTROLLER.NonStrikerIndex)
            {
                CONTROLLER.NonStrikerIndex = NewBatsmanIndex;
            }
        }

        // A dismissal with no runs plays animation 4. For the user's side, being out to the first
        // ball faced also counts a golden duck, because BallsPlayed already includes this ball
        // when it counted for the batsman. Otherwise, every third successive wicket by the bowler
        // (count 3, 6 and so on) plays animation 3, and the rest play animation 2.
        if (CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[batsmanOut].BatsmanList.RunsScored <= 0)
        {
            if (CONTROLLER.BattingTeamIndex == CONTROLLER.myTeamIndex && CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[batsmanOut].BatsmanList.BallsPlayed == 1)
            {
                AchievementList.GoldenDuck++;
                if (AchivementHolder.instance != null) AchivementHolder.instance.PushId(19);
            }
            InitAnimation(4);
        }
        else if (CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[bowlerID].BowlerList.WicketsInBallCount % 3 == 0 && CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[bowlerID].BowlerList.WicketsInBallCount > 0) InitAnimation(3);
        else InitAnimation(2);

        ScoreStr = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].currentMatchScores + "/" + CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].currentMatchWickets;

        // A dismissed batsman of the user's side with at least 20 runs at a strike rate of 300 or
        // more earns the strike-rate achievement. UpdateInningsCompleteResult does the same check
        // for the two batsmen still at the crease.
        if (CONTROLLER.BattingTeamIndex == CONTROLLER.myTeamIndex)
        {
            int sr = GetStrikeRate(batsmanOut);
            int runsScored = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[batsmanOut].BatsmanList.RunsScored;
            if (sr >= 300 && runsScored >= 20)
            {
                AchievementList.StrikeRate++;
                if (AchivementHolder.instance != null) AchivementHolder.instance.PushId(5);
            }
        }
    }

    /// <summary>
    /// Returns the upper-cased name after its first space, so "AB CD" becomes "CD". With no space,
    /// IndexOf gives -1 and the whole name is returned.
    /// </summary>
    string GetBowlerName(int bowlerID)
    {
        string bowlerName = CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[bowlerID].PlayerName.ToUpper();
        int indexOfSpace = bowlerName.IndexOf(" ");
        bowlerName = bowlerName.Substring(indexOfSpace + 1);
        return bowlerName;
    }

    /// <summary>
    /// Decides what follows a finished ball. An ended innings runs all three achievement checks,
    /// restores field restriction defaults and shows the batting card with inningsCompleted set, so
    /// ShowScoreCard later opens the target or game over screen. The sixth valid ball (currentBall
    /// 5) closes the over through NewOver. Otherwise the ball checks run and the next ball is
    /// bowled.
    /// </summary>
    void CheckForOverComplete()
    {
        inningsCompleted = CheckForInningsComplete();
        if (inningsCompleted == true)
        {
            UpdateBallCompleteResult();
            UpdateOverCompleteResult();
            UpdateInningsCompleteResult();

            GroundController.instance.fieldRestriction = true;
            CONTROLLER.fielderChangeIndex = 1;
            CONTROLLER.computerFielderChangeIndex = 0;

            Scoreboard.instance.Hide(true);
            PreviewScreen.instance.Hide(true);
            BowlingScoreCard.instance.InningsCompleted();
            ShowBattingScoreCard();
        }
        else if (currentBall == 5)
        {
            UpdateBallCompleteResult();
            UpdateOverCompleteResult();
            GroundController.instance.previewCamera.enabled = false;
            NewOver();
        }
        else
        {
            UpdateBallCompleteResult();
            BowlNextBall();
        }
    }

    /// <summary>
    /// The innings ends when, in the chase, the score reaches TargetToChase, or when valid balls
    /// reach the selected overs times six, or when wickets reach totalWickets. For 1 over the ball
    /// limit is 6.
    /// </summary>
    bool CheckForInningsComplete()
    {
        int currentRuns = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].currentMatchScores;
        return (((CONTROLLER.currentInnings == 1 && currentRuns >= CONTROLLER.TargetToChase) || CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].currentMatchBalls >= (CONTROLLER.Overs[CONTROLLER.oversSelectedIndex] * 6) ? true : CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].currentMatchWickets >= CONTROLLER.totalWickets));
    }

    /// <summary>
    /// Runs after UpdateOverCompleteResult, which still needs runsScoredInOver, and then clears the
    /// over state. When the user bats, it picks the computer's fielding change index at random: 6
    /// to 10 outside the power play and 1 to 5 inside it, because integer Random.Range excludes its
    /// upper bound.
    /// </summary>
    void NewOver()
    {
        maxRunsReached = false;
        if (CONTROLLER.PowerPlay == false && CONTROLLER.myTeamIndex == CONTROLLER.BattingTeamIndex)
            CONTROLLER.computerFielderChangeIndex = UnityEngine.Random.Range(6, 11);
        else if (CONTROLLER.PowerPlay == true && CONTROLLER.myTeamIndex == CONTROLLER.BattingTeamIndex)
            CONTROLLER.computerFielderChangeIndex = UnityEngine.Random.Range(1, 6);

        // A maiden here is an over with no runs and no extras, and it is credited to the current
        // bowler.
        if (runsScoredInOver == 0 && inningsCompleted == false)
        {
            CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[CONTROLLER.CurrentBowlerIndex].BowlerList.Maiden += 1;
            BowlingScoreCard.instance.UpdateScoreCard();
        }
        currentBall = -1;
        runsScoredInOver = 0;
        Scoreboard.instance.NewOver();
        int temp;
        // Batsmen change ends between overs, so the non-striker faces the first ball of the next
        // over.
        temp = CONTROLLER.StrikerIndex;
        CONTROLLER.StrikerIndex = CONTROLLER.NonStrikerIndex;
        CONTROLLER.NonStrikerIndex = temp;
        CanPauseGame = false;
        Scoreboard.instance.Hide(true);
        PreviewScreen.instance.Hide(true);
        BowlingControls.instance.Hide(true);
        BattingControls.instance.Hide(true);
        // The over break returns to the batting card, so the score card sequence runs again before
        // the next ball.
        ShowBattingScoreCard();
        BowlingScoreCard.instance.OverCompleted();
    }

    /// <summary>
    /// Begins the new batsman view after a wicket: marks NewBatsmanIndex not out, fills the record
    /// panel and zooms to his entry. HoldRecordView then keeps action 2 for BatsmanEntryTime
    /// seconds, during which a tap or Escape jumps to StopBatsmanEntry.
    /// </summary>
    void InitBatsmanRecord()
    {
        CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[NewBatsmanIndex].BatsmanList.Status = "not out";
        BatsmanRecord.instance.UpdateRecord(CONTROLLER.BattingTeamIndex, NewBatsmanIndex);
        ShowBatsmanRecord();
    }

    public virtual void BatsmanRecordView()
    {
        ShowBatsmanRecord();
    }

    void ShowBatsmanRecord()
    {
        BatsmanRecord.instance.Hide(false);
        GroundController.instance.ZoomToBatsmanEntry();
        FadeView.instance.FadeOut(fadeTime);
        Invoke("HoldRecordView", fadeTime);
    }

    public virtual void HoldRecordView()
    {
        action = 2;
        Invoke("HoldBatsmanEntry", BatsmanEntryTime);
    }

    public virtual void HoldBatsmanEntry()
    {
        StopBatsmanEntry();
    }

    /// <summary>
    /// Both the timer and a skip arrive here; a skip first cancels the pending HoldBatsmanEntry, so
    /// this runs only once.
    /// </summary>
    void StopBatsmanEntry()
    {
        action = -1;
        FadeView.instance.FadeIn(fadeTime);
        Invoke("BatsmanEntryView", fadeTime);
    }

    /// <summary>
    /// After the fade, the normal ball flow resumes with CheckForOverComplete, which also ends the
    /// over if the wicket fell on its sixth ball.
    /// </summary>
    public virtual void BatsmanEntryView()
    {
        BatsmanRecord.instance.Hide(true);
        GroundController.instance.IntroCompleted();
        CheckForOverComplete();
        FadeView.instance.FadeOut(fadeTime);
        Invoke("BatsmanInfoView", fadeTime);
    }

    public virtual void BatsmanInfoView() => FadeView.instance.Hide(true);

    /// <summary>
    /// action 1 lets the next S key call ShowScoreCard.
    /// </summary>
    public virtual void ShowBowlingScoreCard()
    {
        if (!isGamePaused) action = 1;
        BowlingScoreCard.instance.Hide(false);
    }

    public virtual void UpdatePreview(Hashtable hash) => PreviewScreen.instance.UpdatePreviewScreen(hash);

    /// <summary>
    /// Marks bowling input as finished, so further S keys do nothing, then starts the delivery.
    /// </summary>
    public virtual void SendBowlingDataToGame()
    {
        bowlingControl = 2;
        BowlingControls.instance.HideBlocker();
        GroundController.instance.StartBowling();
    }

    /// <summary>
    /// Pausing is blocked while an animation plays.
    /// </summary>
    void InitAnimation(int type)
    {
        CanPauseGame = false;
        AnimationScreen.instance.StartAnimation(type);
    }

    /// <summary>
    /// There are two paths after an animation. A wicket goes through the exit and entry views
    /// before the over check, and any other animated ball goes straight to CheckForOverComplete.
    /// </summary>
    public virtual void AnimationCompleted()
    {
        if (IsWicketBall == true) InitBatsmanInfo();
        else CheckForOverComplete();
    }

    /// <summary>
    /// Pausing hides the play screens and shows the pause screen. Resuming hides any ad when
    /// CanShowAd is false and, unless quitting, shows the scoreboard. It also restores the controls
    /// that matched action when play stopped: 4 bowling, 5 batting and bowling, 6 batting.
    /// </summary>
    public virtual void GamePaused(bool paused)
    {
        if (paused == true)
        {
            Scoreboard.instance.Hide(true);
            PreviewScreen.instance.Hide(true);
            BowlingControls.instance.Hide(true);
            BattingControls.instance.Hide(true);
            PauseGameScreen.instance.Hide(false);
            FadeView.instance.Hide(true);
            CanPauseGame = false;
        }
        else if (AdIntegrate.instance != null && CONTROLLER.CanShowAd == false) AdIntegrate.instance.HideAd();
        isGamePaused = paused;
        GroundController.instance.GameIsPaused(paused);
        if (!paused && !gameQuit)
        {
            CanPauseGame = true;
            Scoreboard.instance.Hide(false);
            PreviewScreen.instance.Hide(false);
            if (action == 4) BowlingControls.instance.Hide(false);
            else if (action == 5)
            {
                BowlingControls.instance.Hide(false);
                BattingControls.instance.Hide(false);
            }
            else if (action == 6) BattingControls.instance.Hide(false);
        }
    }

    public virtual void ShowControl(bool show)
    {
        if (show == true)
        {
            return;
        }
    }

    /// <summary>
    /// Begins the dismissed batsman view. It fills the view for batsmanOutIndex and fades. Then,
    /// through ShowBatsmamInfoView and HoldExitView, it holds the view with action 3 for
    /// BatsmanEntryTime seconds before StopBatsmanExit.
    /// </summary>
    void InitBatsmanInfo()
    {
        BatsmanInfo.instance.UpdateRecord(CONTROLLER.BattingTeamIndex, batsmanOutIndex);
        FadeView.instance.Hide(false);
        FadeView.instance.FadeIn(fadeTime);
        Invoke("ShowBatsmamInfoView", fadeTime);
    }

    public virtual void ShowBatsmamInfoView()
    {
        ShowBatsmanInfo();
    }

    void ShowBatsmanInfo()
    {
        CanPauseGame = false;
        Scoreboard.instance.Hide(true);
        BatsmanInfo.instance.Hide(false);
        GroundController.instance.ZoomToBatsmanExit();
        FadeView.instance.FadeOut(fadeTime);
        Invoke("HoldExitView", fadeTime);
    }

    public virtual void HoldExitView()
    {
        action = 3;
        Invoke("HoldBatsmanExit", BatsmanEntryTime);
    }

    public virtual void HoldBatsmanExit() => StopBatsmanExit();

    public virtual void StopBatsmanExit()
    {
        action = -1;
        FadeView.instance.FadeIn(fadeTime);
        Invoke("StoppedExitView", fadeTime);
    }

    /// <summary>
    /// Updates all cards for the wicket. It then either brings in the next batsman or, when the
    /// side is out or the innings is over, goes straight to CheckForOverComplete.
    /// </summary>
    public virtual void StoppedExitView()
    {
        BatsmanInfo.instance.Hide(true);
        Scoreboard.instance.UpdateScoreCard();
        BattingScoreCard.instance.UpdateWicket(batsmanOutIndex);
        BattingScoreCard.instance.UpdateScoreCard();
        BowlingScoreCard.instance.UpdateScoreCard();
        bool allOut = CheckForAllOut();
        bool inningsComplete = CheckForInningsComplete();
        if (allOut == false && inningsComplete == false) InitBatsmanRecord();
        else
        {
            GroundController.instance.IntroCompleted();
            CheckForOverComplete();
            FadeView.instance.FadeOut(1);
            FadeView.instance.Hide(true);
        }
    }

    /// <summary>
    /// True once NewBatsmanIndex passes totalWickets. The index is 1 after the intro and rises by
    /// one per wicket, so with totalWickets 10 it becomes true on the tenth wicket, when the index
    /// reaches 11.
    /// </summary>
    bool CheckForAllOut()
    {
        bool allOut = false;
        if (NewBatsmanIndex > CONTROLLER.totalWickets) allOut = true;
        return allOut;
    }

    /// <summary>
    /// Escape skips a held batsman view or an intro past its first step, and otherwise pauses when
    /// allowed. S walks the score cards (batting, then bowling, then play) and, during bowling
    /// input, locks speed and then angle. Any touch also skips held views and intro steps.
    /// </summary>
    void GetKeyBoardInput()
    {
        if (Input.GetKeyDown(KeyCode.Escape) == true)
        {
            if (action == 2)
            {
                CancelInvoke("HoldBatsmanEntry");
                StopBatsmanEntry();
            }
            else if (action == 3)
            {
                CancelInvoke("HoldBatsmanExit");
                StopBatsmanExit();
            }
            else if (introAction > 0)
            {
                // Cancelling the pending StopIntro keeps the timed chain from calling a later step
                // after the jump to IntroCompleted.
                CancelInvoke("StopIntro");
                IntroCompleted();
            }
            else if (CanPauseGame == true && inningsCompleted == false) GamePaused(true);
        }
        else if (Input.GetKeyDown(KeyCode.S) == true)
        {
            if (!isGamePaused)
            {
                if (action == 0)
                {
                    BattingScoreCard.instance.Hide(true);
                    if (!isGamePaused) ShowBowlingScoreCard();
                    else GamePaused(false);
                }
                else if (action == 1)
                {
                    BowlingScoreCard.instance.Hide(true);
                    if (!isGamePaused) ShowScoreCard();
                    else GamePaused(false);
                }
                else if (action == 4)
                {
                    if (bowlingControl == 0)
                    {
                        bowlingControl = 1;
                        BowlingControls.instance.LockSpeed();
                    }
                    else if (bowlingControl == 1)
                    {
                        bowlingControl = 2;
                        BowlingControls.instance.LockAngle();
                    }
                }
            }
        }
        // The intro check is a separate if rather than an else, so one touch can act on both a
        // held view and an intro step.
        if (!isGamePaused && Input.touchCount > 0)
        {
            if (action == 2)
            {
                CancelInvoke("HoldBatsmanEntry");
                StopBatsmanEntry();
            }
            else if (action == 3)
            {
                CancelInvoke("HoldBatsmanExit");
                StopBatsmanExit();
            }
            if (introAction > 0)
            {
                CancelInvoke("StopIntro");
                IntroCompleted();
            }
        }
    }

    /// <summary>
    /// Tap on the bowling blocker: from state 0 it locks speed and moves to 1, and from state 1 it
    /// locks the angle and sets the state back to 0.
    /// </summary>
    public virtual void BlockerTapped()
    {
        if (bowlingControl == 0)
        {
            bowlingControl = 1;
            BowlingControls.instance.LockSpeed();
        }
        else if (bowlingControl == 1)
        {
            bowlingControl = 0;
            BowlingControls.instance.LockAngle();
        }
    }

    /// <summary>
    /// Builds the overs text from valid balls and updates the power play, slog and run rate values
    /// in CONTROLLER. For 14 balls with 25 runs it returns "Overs 2.2" and sets a run rate of
    /// 10.71: 25 / 14 * 6 = 10.714, truncated to hundredths.
    /// </summary>
    string GetOverStr()
    {
        string oversText = null;
        int oversFloor = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].currentMatchBalls / 6;
        int ballsFloor = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].currentMatchBalls % 6;
        oversText = "Overs " + oversFloor + "." + ballsFloor;

        // Power play stays on until completed overs reach PowerPlayOver, and slog overs start once
        // they reach SlogOverValue.
        if (oversFloor >= PowerPlayOver) CONTROLLER.PowerPlay = false;
        else CONTROLLER.PowerPlay = true;

        if (oversFloor >= SlogOverValue) CONTROLLER.SlogOvers = true;
        else CONTROLLER.SlogOvers = false;

        //Calculate the run rate
        float runs = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].currentMatchScores;
        float balls = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].currentMatchBalls;
        float runRate = 0;
        int hundredths;

        // With no balls bowled, the run rate is left unchanged and the division by zero is not
        // reached.
        if (balls > 0)
        {
            runRate = (runs / balls) * 6;
            hundredths = (int)(runRate * 100);
            runRate = hundredths / 100f;
            CONTROLLER.RunRate = runRate;
        }

        // In the chase, the required rate uses the runs still needed over the balls left. A target
        // of 150 with 100 scored after 60 of 120 balls gives 50 / 60 * 6 = 5.00. It is not updated
        // once no balls remain.
        if (CONTROLLER.currentInnings == 1)
        {
            float pendingRuns = CONTROLLER.TargetToChase - runs;
            float pendingBalls = CONTROLLER.totalOvers * 6 - balls;

            if (pendingBalls > 0)
            {
                runRate = (pendingRuns / pendingBalls) * 6;
                hundredths = (int)(runRate * 100);
                runRate = hundredths / 100f;
                CONTROLLER.ReqRunRate = runRate;
            }
        }
        return oversText;
    }

    /// <summary>
    /// Turns on the shot control and makes Update read drags as batsman movement; false does
    /// nothing.
    /// </summary>
    public virtual void EnableMovement(bool enable)
    {
        if (enable == true)
        {
            EnableShot(true);
            userAction = 10;
        }
    }

    /// <summary>
    /// Reads the first touch's movement this frame: a leftward drag holds left, a rightward drag
    /// holds right, and no drag or no touch releases both.
    /// </summary>
    public virtual void DetectBatsmanMove()
    {
        if (Input.touchCount > 0)
        {
            Vector2 deltaPosition = Input.GetTouch(0).deltaPosition;
            if (deltaPosition.x < 0) MoveLeft(true);
            else MoveLeft(false);
            if (deltaPosition.x > 0) MoveRight(true);
            else MoveRight(false);
        }
        else
        {
            MoveLeft(false);
            MoveRight(false);
        }
    }

    public virtual void MoveLeft(bool pressed) => GroundController.instance.MoveLeftSide(pressed);

    public virtual void MoveRight(bool pressed) => GroundController.instance.MoveRightSide(pressed);

    /// <summary>
    /// For the user's batting side, it shows the batting controls, resets the power toggle to State
    /// 0 and sets action to 5 or -1. Disabling also hides the confidence meter, whichever side
    /// bats.
    /// </summary>
    public virtual void EnableShot(bool enable)
    {
        if (CONTROLLER.BattingTeamIndex == CONTROLLER.myTeamIndex)
        {
            BattingControls.instance.Hide(false);
            BattingControls.instance.EnableShot(enable);
            BattingControls.instance.ShotBtn.SetToggleState("State 0");
            if (enable == true) action = 5;
            else action = -1;
        }
        if (enable == false) Scoreboard.instance.HideConfidence(true);
    }

    public virtual void EnableShotSelection(bool enable)
    {
        if (enable == true) userAction = 11;
    }

    /// <summary>
    /// Turns one swipe into a shot. The touch position is recorded while the finger is down and
    /// still. Once the touch moves, or shotTimeLimit seconds pass after the recorded time, the
    /// vector from start to current position picks one of eight directions. shotCompleted stops
    /// further shots until NewBall clears it.
    /// </summary>
    public virtual void DetectBatsmanShot()
    {
        if (Input.touchCount > 0 && shotCompleted == false)
        {
            Touch[] touches = Input.touches;
            if (touches[0].phase == TouchPhase.Began || touches[0].phase == TouchPhase.Stationary)
            {
                TouchInitPos = touches[0].position;
                touchInitTime = Time.time;
            }
            if (touches[0].phase == TouchPhase.Moved || (touchInitTime + shotTimeLimit) < Time.time)
            {
                touchInitTime = 0;
                shotCompleted = true;
                TouchEndPos = touches[0].position;
                float dx = TouchEndPos.x - TouchInitPos.x;
                float dy = TouchEndPos.y - TouchInitPos.y;
                float angle = Mathf.Atan2(dy, dx) * Mathf.Rad2Deg;
                // Atan2 gives -180 to 180 degrees; adding 360 and taking the remainder maps that
                // to 0 up to 360, measured anticlockwise from a swipe to the right.
                angle = (angle + 360) % 360;
                // Eight 45-degree sectors are centred on the compass directions: right is 7,
                // up-right 6, up 5, up-left 4, left 3, down-left 2, down 1, down-right 8. A swipe
                // straight up, at angle 90, gives 5.
                if ((angle < 22.5 && angle >= -22.5) || angle >= 337.5) selectedAngle = 7;
                else if (angle < 67.5 && angle >= 22.5) selectedAngle = 6;
                else if (angle < 112.5 && angle >= 67.5) selectedAngle = 5;
                else if (angle < 157.5 && angle >= 112.5) selectedAngle = 4;
                else if (angle < 202.5 && angle >= 157.5) selectedAngle = 3;
                else if (angle < 247.5 && angle >= 202.5) selectedAngle = 2;
                else if (angle < 292.5 && angle >= 247.5) selectedAngle = 1;
                else if (angle < 337.5 && angle >= 292.5) selectedAngle = 8;
                // The shot button's toggle picks a normal shot in State 0 and a power shot in any
                // other state.
                if (BattingControls.instance.ShotBtn.StateName == "State 0") ShotSelected(false, selectedAngle);
                else ShotSelected(true, selectedAngle);
            }
        }
    }

    public virtual void ShotSelected(bool isPower, int SelectedAngle)
    {
        userAction = -1;
        GroundController.instance.ShotSelected(isPower, SelectedAngle);
    }

    /// <summary>
    /// Acts only for the user's batting side. It sets action 6 while running is offered, so a
    /// resume restores the batting controls, and passes the flag to the BattingControls coroutine.
    /// </summary>
    public virtual void EnableRun(bool enable)
    {
        if (CONTROLLER.BattingTeamIndex == CONTROLLER.myTeamIndex)
        {
            if (enable == true) action = 6;
            else action = -1;
            BattingControls.instance.StartCoroutine(BattingControls.instance.EnableRun(enable));
        }
    }

    /// <summary>
    /// Sends the run choice to the ground controller and clears it one second later, so the request
    /// acts as a short pulse.
    /// </summary>
    public virtual IEnumerator InitRun(bool takeRun)
    {
        GroundController.instance.InitRun(takeRun);
        yield return new WaitForSeconds(1);
        GroundController.instance.InitRun(false);
    }

    public virtual void ReachedCrease() => BattingControls.instance.StartCoroutine(BattingControls.instance.RunCompleted());

    /// <summary>
    /// Leaves the match. It unpauses, picks the menu page from the play mode and tournament stage,
    /// and sets gameQuit so Update, sounds and the bowling interface stop. It then restores
    /// fielding defaults, shows an ad when an ad component exists, places a preload object and
    /// loads the MainMenu scene.
    /// </summary>
    public virtual void GameQuitted()
    {
        GamePaused(false);
        if (CONTROLLER.PlayModeSelected == 0)
            CONTROLLER.currentPageIndex = 1;
        else if (CONTROLLER.TournamentStage == 0)
            CONTROLLER.currentPageIndex = 10;
        else if (CONTROLLER.TournamentStage == 1)
            CONTROLLER.currentPageIndex = 11;
        else if (CONTROLLER.TournamentStage == 2)
            CONTROLLER.currentPageIndex = 12;
        else if (CONTROLLER.TournamentStage == 3)
            CONTROLLER.currentPageIndex = 13;
        gameQuit = true;
        GroundController.instance.fieldRestriction = true;
        CONTROLLER.fielderChangeIndex = 1;
        CONTROLLER.computerFielderChangeIndex = 0;
        if (AdIntegrate.instance != null) AdIntegrate.instance.ShowAd();
        GameObject preloadPrefab = (GameObject)Resources.Load("Prefabs/19_Preload");
        GameObject clone = (GameObject)Instantiate(preloadPrefab);
        clone.name = "19_Preload";
        clone.transform.localPosition = new Vector3(0, 0, 1);
        Application.LoadLevel("MainMenu");
    }

    /// <summary>
    /// Raises the striker's confidence by his ConfidenceInc scaled by runs over six, capped at 10.
    /// With ConfidenceInc 1.2, a four adds 0.8, a six adds the full 1.2 and a dot ball adds
    /// nothing.
    /// </summary>
    void IncreaseConfidenceLevel(int runsScored)
    {
        float conVal = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[CONTROLLER.StrikerIndex].ConfidenceVal;
        float conInc = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[CONTROLLER.StrikerIndex].ConfidenceInc;
        conInc = conInc * (runsScored / 6f);

        if (conVal + conInc < 10) conVal += conInc;
        else conVal = 10;

        CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[CONTROLLER.StrikerIndex].ConfidenceVal = conVal;
    }

    /// <summary>
    /// Innings-end achievements for the user's batting side: a run rate of 10 or more, no
    /// boundaries, being all out, and the strike-rate award checked for both batsmen at the crease.
    /// The counters are raised only when isFreeVersion is false, but the id is pushed either way.
    /// </summary>
    void UpdateInningsCompleteResult()
    {
        int achievementID = -1;
        if (CONTROLLER.BattingTeamIndex == CONTROLLER.myTeamIndex)
        {
            if (CONTROLLER.RunRate >= 10)
            {
                if (!CONTROLLER.isFreeVersion) AchievementList.GoodRunRate++;
                achievementID = 3;
                if (AchivementHolder.instance != null && achievementID >= 0) AchivementHolder.instance.PushId(achievementID);
            }

            if ((AchievementList.totalFours + AchievementList.totalSixes) <= 0)
            {
                if (!CONTROLLER.isFreeVersion) AchievementList.WithoutBoundary++;
                achievementID = 22;
                if (AchivementHolder.instance != null && achievementID >= 0) AchivementHolder.instance.PushId(achievementID);
            }
            if (CONTROLLER.TeamList[CONTROLLER.myTeamIndex].currentMatchWickets >= CONTROLLER.totalWickets)
            {
                if (!CONTROLLER.isFreeVersion) AchievementList.AllOut = 1;
                achievementID = 24;
                if (AchivementHolder.instance != null && achievementID >= 0) AchivementHolder.instance.PushId(achievementID);
            }
            int sr = GetStrikeRate(CONTROLLER.StrikerIndex);
            int runsScored = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[CONTROLLER.StrikerIndex].BatsmanList.RunsScored;
            if (sr >= 300 && runsScored >= 20)
            {
                if (!CONTROLLER.isFreeVersion) AchievementList.StrikeRate++;
                achievementID = 5;
                if (AchivementHolder.instance != null && achievementID >= 0) AchivementHolder.instance.PushId(achievementID);
            }

            sr = GetStrikeRate(CONTROLLER.NonStrikerIndex);
            runsScored = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[CONTROLLER.NonStrikerIndex].BatsmanList.RunsScored;
            if (sr >= 300 && runsScored >= 20)
            {
                if (!CONTROLLER.isFreeVersion) AchievementList.StrikeRate++;
                achievementID = 5;
                if (AchivementHolder.instance != null && achievementID >= 0) AchivementHolder.instance.PushId(achievementID);
            }
        }
    }

    /// <summary>
    /// Over-end achievements: an over bowled by the user with no runs and at least one wicket, and
    /// an over batted by the user with no runs. Both use runsScoredInOver, which includes extras.
    /// WicketsInOver is cleared here for the next over.
    /// </summary>
    void UpdateOverCompleteResult()
    {
        int achievementID = -1;
        if (CONTROLLER.BowlingTeamIndex == CONTROLLER.myTeamIndex && runsScoredInOver <= 0 && WicketsInOver > 0)
        {
            if (!CONTROLLER.isFreeVersion) AchievementList.MaidenOverWicket++;
            achievementID = 2;
            if (AchivementHolder.instance != null && achievementID >= 0) AchivementHolder.instance.PushId(achievementID);
        }

        if (CONTROLLER.BattingTeamIndex == CONTROLLER.myTeamIndex && runsScoredInOver <= 0)
        {
            if (!CONTROLLER.isFreeVersion) AchievementList.MaidenOver++;
            achievementID = 18;
            if (AchivementHolder.instance != null && achievementID >= 0) AchivementHolder.instance.PushId(achievementID);
        }

        WicketsInOver = 0;
    }

    /// <summary>
    /// Per-ball achievement checks for the side the user plays. Streak counters must equal 3 or 6
    /// exactly, so a check fires on the ball where the streak reaches that length. The reached
    /// flags keep each batsman's 50 and 100 to one award per innings, and the two max flags do the
    /// same for their awards.
    /// </summary>
    void UpdateBallCompleteResult()
    {
        int achievementID = -1;
        if (CONTROLLER.BattingTeamIndex == CONTROLLER.myTeamIndex && AchievementList.continousFours == 3)
        {
            if (!CONTROLLER.isFreeVersion) AchievementList.HatrickFours++;
            achievementID = 1;
            if (AchivementHolder.instance != null && achievementID >= 0) AchivementHolder.instance.PushId(achievementID);
        }

        if (CONTROLLER.BattingTeamIndex == CONTROLLER.myTeamIndex && AchievementList.continousSixes == 3)
        {
            if (!CONTROLLER.isFreeVersion) AchievementList.HatrickSixes++;
            achievementID = 8;
            if (AchivementHolder.instance != null && achievementID >= 0) AchivementHolder.instance.PushId(achievementID);
        }

        if (CONTROLLER.BowlingTeamIndex == CONTROLLER.myTeamIndex && AchievementList.continousWickets == 3)
        {
            if (!CONTROLLER.isFreeVersion) AchievementList.HatrickWickets++;
            achievementID = 11;
            if (AchivementHolder.instance != null && achievementID >= 0) AchivementHolder.instance.PushId(achievementID);
        }

        if (CONTROLLER.BattingTeamIndex == CONTROLLER.myTeamIndex && AchievementList.continousFours == 6)
        {
            if (!CONTROLLER.isFreeVersion) AchievementList.SixFours++;
            achievementID = 13;
            if (AchivementHolder.instance != null && achievementID >= 0) AchivementHolder.instance.PushId(achievementID);
        }

        if (CONTROLLER.BattingTeamIndex == CONTROLLER.myTeamIndex && AchievementList.continousSixes == 6)
        {
            if (!CONTROLLER.isFreeVersion) AchievementList.SixSixes++;
            achievementID = 14;
            if (AchivementHolder.instance != null && achievementID >= 0) AchivementHolder.instance.PushId(achievementID);
        }

        if (CONTROLLER.BowlingTeamIndex == CONTROLLER.myTeamIndex && AchievementList.continousWickets == 6)
        {
            if (!CONTROLLER.isFreeVersion) AchievementList.SixWickets++;
            achievementID = 10;
            if (AchivementHolder.instance != null && achievementID >= 0) AchivementHolder.instance.PushId(achievementID);
        }

        if (CONTROLLER.BattingTeamIndex == CONTROLLER.myTeamIndex)
        {
            if (CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[CONTROLLER.StrikerIndex].reachedHalfCentury == false && CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[CONTROLLER.StrikerIndex].BatsmanList.RunsScored >= 50)
            {
                CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[CONTROLLER.StrikerIndex].reachedHalfCentury = true;
                if (!CONTROLLER.isFreeVersion) AchievementList.HalfCentury++;
                achievementID = 7;
                if (AchivementHolder.instance != null && achievementID >= 0) AchivementHolder.instance.PushId(achievementID);
            }

            if (CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[CONTROLLER.NonStrikerIndex].reachedHalfCentury == false && CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[CONTROLLER.NonStrikerIndex].BatsmanList.RunsScored >= 50)
            {
                CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[CONTROLLER.NonStrikerIndex].reachedHalfCentury = true;
                if (!CONTROLLER.isFreeVersion) AchievementList.HalfCentury++;
                achievementID = 7;
                if (AchivementHolder.instance != null && achievementID >= 0) AchivementHolder.instance.PushId(achievementID);
            }
        }
        if (CONTROLLER.BattingTeamIndex == CONTROLLER.myTeamIndex)
        {
            if (CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[CONTROLLER.StrikerIndex].reachedCentury == false && CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[CONTROLLER.StrikerIndex].BatsmanList.RunsScored >= 100)
            {
                CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[CONTROLLER.StrikerIndex].reachedCentury = true;
                if (!CONTROLLER.isFreeVersion) AchievementList.Century++;
                achievementID = 4;
                if (AchivementHolder.instance != null && achievementID >= 0) AchivementHolder.instance.PushId(achievementID);
            }

            if (CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[CONTROLLER.NonStrikerIndex].reachedCentury == false && CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[CONTROLLER.NonStrikerIndex].BatsmanList.RunsScored >= 100)
            {
                CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[CONTROLLER.NonStrikerIndex].reachedCentury = true;
                if (!CONTROLLER.isFreeVersion) AchievementList.Century++;
                achievementID = 4;
                if (AchivementHolder.instance != null && achievementID >= 0) AchivementHolder.instance.PushId(achievementID);
            }
        }

        // Resetting totalSixes makes the twelve-sixes award repeat every twelve sixes.
        if (CONTROLLER.BattingTeamIndex == CONTROLLER.myTeamIndex && AchievementList.totalSixes == 12)
        {
            AchievementList.totalSixes = 0;
            if (!CONTROLLER.isFreeVersion) AchievementList.MaxSixes++;
            achievementID = 12;
            if (AchivementHolder.instance != null && achievementID >= 0) AchivementHolder.instance.PushId(achievementID);
        }

        if (CONTROLLER.BowlingTeamIndex == CONTROLLER.myTeamIndex && maxRunsReached == false && runsScoredInOver >= 20)
        {
            maxRunsReached = true;
            if (!CONTROLLER.isFreeVersion) AchievementList.MaxRunsInAOver++;
            achievementID = 20;
            if (AchivementHolder.instance != null && achievementID >= 0) AchivementHolder.instance.PushId(achievementID);
        }

        // The same six streak counts sixes hit against the user while the user bowls.
        if (CONTROLLER.BowlingTeamIndex == CONTROLLER.myTeamIndex && AchievementList.continousSixes == 3)
        {
            if (!CONTROLLER.isFreeVersion) AchievementList.GivenHatrickSixes++;
            achievementID = 21;
            if (AchivementHolder.instance != null && achievementID >= 0) AchivementHolder.instance.PushId(achievementID);
        }

        // Three no-balls raise MaxNoball when isFreeVersion is false, without pushing an id.
        // Because noBalls keeps counting, this matches only while the count is exactly 3.
        if (CONTROLLER.BowlingTeamIndex == CONTROLLER.myTeamIndex && AchievementList.noBalls == 3 && !CONTROLLER.isFreeVersion)
        {
            AchievementList.MaxNoball++;
        }

        if (CONTROLLER.BowlingTeamIndex == CONTROLLER.myTeamIndex && AchievementList.wideBalls == 3 && maxWidesReached == false)
        {
            maxWidesReached = true;
            if (!CONTROLLER.isFreeVersion) AchievementList.MaxWides++;
            achievementID = 23;
            if (AchivementHolder.instance != null && achievementID >= 0) AchivementHolder.instance.PushId(achievementID);
        }
    }

    /// <summary>
    /// Runs per hundred balls faced, truncated to an integer, or 0 when no balls were faced; 25
    /// runs off 8 balls gives 312.
    /// </summary>
    int GetStrikeRate(int playerID)
    {
        int strikeRate;
        float runs = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[playerID].BatsmanList.RunsScored;
        float balls = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[playerID].BatsmanList.BallsPlayed;
        if (balls > 0)
        {
            strikeRate = (int)((runs / balls) * 100);
            strikeRate = (int)((Mathf.Round(strikeRate * 100) / 100));
        }
        else
        {
            strikeRate = 0;
        }
        return strikeRate;
    }

    public virtual void Main()
    {
    }
}
