/*
 * Each test drives the game through the GameTest helpers (Boot, Click on an object by name, Wait
 * in simulated seconds, Play with the auto-player, Die) and then checks scene names, label text,
 * PlayerPrefs keys and manager fields. GameTest's constructor resets the engine, PlayerPrefs and
 * cached data before every test, so no test depends on another having run.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>One test a job, from the start, as the player drives the game.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void StartCreatesTheManagersAndPlaysTheTitleMusic()
    {
        Boot();
        // The tenth of a second lets start-up run before the managers under MainManager and the
        // title music are checked.
        Wait(0.1f);
        var main = UnityEngine.Object.FindObjectOfType<MainManager>();
        Assert.NotNull(main.GetComponentInChildren<SceneNavigator>());
        Assert.NotNull(main.GetComponentInChildren<BGMManager>());
        Assert.NotNull(main.GetComponentInChildren<SEManager>());
        Assert.NotNull(main.GetComponentInChildren<AdManager>());
        Assert.NotNull(main.GetComponentInChildren<RankingManager>());
        Assert.Equal("Title", Scene);
        Assert.Contains("audio: BGM_Title", EngineHost.Show());
    }

    [Fact]
    public void TitleShowsTheBestAndItsDemoScoresNothing()
    {
        // The saved best must appear on the title label as "Best 42".
        PlayerPrefs.SetInt("HIGH_SCORE", 42);
        Boot();
        Click("TitleHelp");
        Assert.Equal("Best 42", Text("TitleRecordLabel"));
        // Ten seconds of the title demo must raise the score above zero. TOTAL_SCORE must stay at
        // its default of 0, so demo points never reach the lifetime total.
        Wait(10);
        Assert.True(Manager._score > 0);
        Assert.Equal(0, PlayerPrefs.GetInt("TOTAL_SCORE", 0));
    }

    [Fact]
    public void StartGoesToTheTutorialOnceThenToTheGameAndHelpToTheTutorial()
    {
        Boot();
        int tutorialLoads = 0;
        // The handler is attached after Boot, so it counts only the Tutorial loads that the clicks
        // below cause.
        SceneManager.sceneLoaded += (scene, mode) => tutorialLoads += scene.name == "Tutorial" ? 1 : 0;
        Click("TitleHelp");
        Click("ButtonStart");
        Assert.Equal("Tutorial", Scene);
        Assert.Equal(1, tutorialLoads);
        // After the first start, isFirstRun is 1. That is why the second Start at 307 goes
        // straight to Game, while Help at 312 still opens the Tutorial.
        Assert.Equal(1, PlayerPrefs.GetInt("isFirstRun"));
        Click("ButtonPause");
        Click("ButtonBackTitle");
        Click("TitleHelp");
        Click("ButtonStart");
        Assert.Equal("Game", Scene);
        Click("ButtonPause");
        Click("ButtonBackTitle");
        Click("TitleHelp");
        Click("ButtonHelp");
        Assert.Equal("Tutorial", Scene);
    }

    [Fact]
    public void TutorialRunsToItsEndWithNoInputAndMovesToTheGame()
    {
        Boot();
        Click("TitleHelp");
        Click("ButtonStart");
        // At 10 seconds the tutorial is still running. By 50 seconds it must have moved to Game on
        // its own, with no input.
        Wait(10);
        Assert.Equal("Tutorial", Scene);
        Wait(40);
        Assert.Equal("Game", Scene);
    }

    [Fact]
    public void RowsScoreOnePointEachAndTheSpeedRisesWithTheTiers()
    {
        StartGame();
        // PlayerPrefs start empty, so after 16 seconds of auto-play TOTAL_SCORE must equal this
        // round's score exactly, and the score label must show the same number.
        Play(16);
        int score = Manager._score;
        Assert.True(score >= 10, "score " + score);
        Assert.Equal(score.ToString(), Text("ScoreLabel"));
        Assert.Equal(score, PlayerPrefs.GetInt("TOTAL_SCORE"));
        Assert.True(GamePlayScript.Instance.scrollSpeed > 10f);
        Assert.False(Find("PlayerLeft").GetComponent<PlayerScript>().isDead);
        // Play(30) brings the round to 46 seconds. By then the speed must have stopped at exactly
        // 16 and not kept rising.
        Play(30);
        Assert.True(Manager._score >= 30, "score " + Manager._score);
        Assert.Equal(16f, GamePlayScript.Instance.scrollSpeed);
    }

    [Fact]
    public void ATouchOnAHalfMovesThatBallAndItsReleaseBringsItBack()
    {
        StartGame();
        Transform left = Find("PlayerLeft").transform, right = Find("PlayerRight").transform;
        // Pointer 0 at x 100 is on the left half. It moves the left ball from its rest at -0.5 out
        // to -1.5, and the right ball stays at 0.5.
        EngineHost.Touch(0, 100, 500);
        Wait(0.2f);
        Assert.Equal(-1.5f, left.localPosition.x, 3);
        Assert.Equal(0.5f, right.localPosition.x, 3);
        EngineHost.Release(0);
        // Release comes first, so the left ball returns to -0.5 while pointer 1 at x 540 pushes
        // the right ball from 0.5 to 1.5.
        EngineHost.Touch(1, 540, 500);
        Wait(0.2f);
        Assert.Equal(-0.5f, left.localPosition.x, 3);
        Assert.Equal(1.5f, right.localPosition.x, 3);
        EngineHost.Release(1);
        Wait(0.2f);
        // A third pointer at (60, Screen.height - 60) has an x on the left half, yet the left ball
        // must stay at -0.5.
        EngineHost.Touch(2, 60, Screen.height - 60);
        Wait(0.2f);
        Assert.Equal(-0.5f, left.localPosition.x, 3);
    }

    [Fact]
    public void DeathEndsTheRunAndTheResultMarksOnlyABeatenBest()
    {
        StartGame();
        Play(10);
        // Die runs frames with no input until the left ball dies. The right ball must then be dead
        // too, and the score kept from the 10 seconds of play must be above zero.
        Die();
        Assert.True(Find("PlayerRight").GetComponent<PlayerScript>().isDead);
        int score = Manager._score;
        Assert.True(score > 0);
        Wait(2);
        // ButtonNoThanks turns down the continue. With empty prefs the best equals this score, so
        // the Result scene must show NewRecord.
        Click("ButtonNoThanks");
        Wait(1);
        Assert.Equal("Result", Scene);
        Assert.Equal(score + "pts", Text("ResultLabel"));
        Assert.Equal("BEST : " + score + "pts", Text("BestLabel"));
        Assert.NotNull(Find("NewRecord"));

        Click("ButtonRetry");
        // The retry round gets no input and must not beat the first round's best, so NewRecord
        // must be absent this time.
        Die();
        Wait(2);
        Click("ButtonNoThanks");
        Wait(1);
        Assert.Equal("Result", Scene);
        Assert.Null(Find("NewRecord"));
    }

    [Fact]
    public void LifetimeScoreUnlocksABallThenAStageAndTheLabelsGo()
    {
        // The total is 499, one point short, so the first point of the round brings it to 500 and
        // unlocks ball 2. The loop plays up to 40 half-second steps, 20 seconds, waiting for that
        // point.
        PlayerPrefs.SetInt("TOTAL_SCORE", 499);
        StartGame();
        for (int i = 0; i < 40 && Manager._score == 0; i++) Play(0.5f);
        Assert.Equal(1, PlayerPrefs.GetInt("BALL_UNLOCK_2"));
        Assert.NotNull(Find("labelNewBall"));
        // The total is set one short of 1500, so the next point must unlock stage 2 and show
        // labelNewStage.
        PlayerPrefs.SetInt("TOTAL_SCORE", 1499);
        int score = Manager._score;
        for (int i = 0; i < 40 && Manager._score == score; i++) Play(0.5f);
        Assert.Equal(1, PlayerPrefs.GetInt("STAGE_UNLOCK_2"));
        Assert.NotNull(Find("labelNewStage"));
        // After 11 more seconds both unlock labels must have gone.
        Play(11);
        Assert.Null(Find("labelNewBall"));
        Assert.Null(Find("labelNewStage"));
    }

    [Fact]
    public void ContinueGoesOnFromTheLastScoreOnce()
    {
        StartGame();
        Play(6);
        Die();
        int score = Manager._score;
        Wait(0.5f);
        // After death, Continue must return to Game with the old score still on the label and
        // _alreadyContinue set.
        Click("ButtonContinue");
        Wait(0.1f);
        Assert.Equal("Game", Scene);
        Assert.True(Manager._alreadyContinue);
        Assert.Equal(score.ToString(), Text("ScoreLabel"));
        Die();
        Wait(1);
        // The second death must not offer ButtonContinue, and one second later the game must have
        // moved to Result by itself.
        Assert.Null(Find("ButtonContinue"));
        Wait(1);
        Assert.Equal("Result", Scene);
    }

    [Fact]
    public void PauseStopsTimeAndResumeRunsItAgain()
    {
        StartGame();
        Click("ButtonPause");
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(Find("PausePanel"));
        Click("ButtonResume");
        Assert.Equal(1f, Time.timeScale);
        Click("ButtonPause");
        Assert.Equal(0f, Time.timeScale);
        Click("ButtonResume");
        Assert.Equal(1f, Time.timeScale);
        // An application pause must stop time and open the pause panel, as the button does.
        EngineHost.ApplicationPause(true);
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(Find("PausePanel"));
        // If Resume is clicked while the application is still paused, time stays at 0 after the
        // application resumes. The pause button then brings timeScale back to 1.
        Click("ButtonResume");
        EngineHost.ApplicationPause(false);
        Assert.Equal(0f, Time.timeScale);
        Click("ButtonPause");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ResultRetriesWithTheSplashAdGoesBackToTitleAndShowsTheRank()
    {
        StartGame();
        Die();
        Wait(2);
        Click("ButtonNoThanks");
        Wait(1);
        // Only one score has been sent, so the rank must be 1.
        Assert.Equal("1", Text("RankText"));
        Click("ButtonRetry");
        // Click runs one frame, and Retry must reach Game within it. The splash ad must be logged
        // and showAdWhenRetry cleared.
        Assert.Equal("Game", Scene);
        Assert.Contains("[Ad] splash ad", Output.ToString());
        Assert.False(SingletonMonoBehaviour<MainManager>.Instance.showAdWhenRetry);
        Die();
        Wait(2);
        Click("ButtonNoThanks");
        Wait(1);
        Click("ButtonBackTitle");
        Assert.Equal("Title", Scene);
    }

    [Fact]
    public void HouseAdBadgeShowsAfterTenDaysAndTheStoreAnswersUnpaid()
    {
        // A house-ad press ten days ago is old enough for the NewBadge to show on the title.
        UserData.TimeOfPushedHouseAdButton = DateTime.Now.AddDays(-10);
        Boot();
        Click("TitleHelp");
        Assert.NotNull(Find("NewBadge"));
        Click("ButtonHouseAd");
        Assert.Null(Find("NewBadge"));
        Click("ButtonNoAds");
        Click("ButtonRestore");
        // Restore must leave NO_ADS unset, so the default 0 comes back.
        Assert.Equal(0, PlayerPrefs.GetInt("NO_ADS", 0));
        Click("ButtonStart");
        Click("ButtonPause");
        Click("ButtonBackTitle");
        Click("TitleHelp");
        // After a trip to the Game scene and back, the badge must stay hidden, so the new press
        // time is kept.
        Assert.Null(Find("NewBadge"));
    }

    [Fact]
    public void BallSceneLetsUnlockedStagesAndBallsBePickedForTheNextGame()
    {
        PlayerPrefs.SetInt("STAGE_UNLOCK_3", 1);
        PlayerPrefs.SetInt("BALL_UNLOCK_2", 1);
        Boot();
        Click("TitleHelp");
        Click("ButtonStageSelect");
        Assert.Equal("Ball", Scene);
        // On the ball tab, pressing 3 and then 2 must end with ball 2 selected. Ball 2 is the only
        // one unlocked, and child 1 of its button must be on.
        Click("3");
        Click("2");
        Assert.Equal(2, PlayerPrefs.GetInt("BALL_SELECTED"));
        Assert.True(Find("2").transform.GetChild(1).gameObject.activeSelf);
        Click("ButtonTabStage");
        // Only STAGE_UNLOCK_3 is set, so stage 2 is locked. Pressing it must leave STAGE_SELECTED
        // reading 1, whether the key is absent or holds 1.
        Click("2");
        Assert.Equal(1, PlayerPrefs.GetInt("STAGE_SELECTED", 1));
        Click("3");
        Assert.Equal(3, PlayerPrefs.GetInt("STAGE_SELECTED"));
        Assert.True(Find("3").transform.GetChild(1).gameObject.activeSelf);
        Wait(1);
        Click("ButtonBackTitle");
        Click("TitleHelp");
        Click("ButtonStart");
        Wait(0.1f);
        // The next round must build the chosen stage's Theme3 and SnowEffect, and put the
        // BallSkin2 material on the ball.
        Assert.NotNull(Find("Theme3"));
        Assert.NotNull(Find("SnowEffect"));
        Assert.Equal("BallSkin2", Find("BallFirst").GetComponent<MeshRenderer>().material.name);
    }

    [Fact]
    public void MuteStopsTheMusicAndSoundsPlayOnFreeSourcesOnly()
    {
        StartGame();
        Assert.Contains("audio: BGM_Game", EngineHost.Show());
        UserData.IsMute = true;
        Assert.DoesNotContain("BGM_Game", EngineHost.Show());
        UserData.IsMute = false;
        Assert.Contains("audio: BGM_Game", EngineHost.Show());
        // SE_Button is played 31 times, but only 30 may be listed as playing, so one request finds
        // no free source.
        for (int i = 0; i < 31; i++) SingletonMonoBehaviour<SEManager>.Instance.PlaySE("SE_Button");
        Assert.Equal(30, EngineHost.Show().Split('\n').Count(l => l == "audio: SE_Button"));
        // The music must still be playing 0.5 seconds after End(true) and must have stopped by 1.5
        // seconds.
        Manager.End(true);
        Wait(0.5f);
        Assert.Contains("audio: BGM_Game", EngineHost.Show());
        Wait(1);
        Assert.DoesNotContain("BGM_Game", EngineHost.Show());
    }

    [Fact]
    public void HighScoreAndPlayCountSurviveARestart()
    {
        StartGame();
        Play(6);
        Die();
        int score = Manager._score;
        Wait(2);
        Click("ButtonNoThanks");
        // Restart reboots on the prefs the run left behind. The best score and a play count of 1
        // must come back from them.
        EngineHost.Quit();
        Restart();
        Click("TitleHelp");
        Assert.Equal("Best " + score, Text("TitleRecordLabel"));
        Assert.Equal(1, UserData.PlayCount);
    }

    [Fact]
    public void FadeRunsInUnscaledTimeSavesLoadsAndIgnoresASecondRequest()
    {
        Boot();
        UserData.PlayCount = 5;
        // With time stopped, a fade that finishes within 0.3 seconds must be running on unscaled
        // time.
        Time.timeScale = 0;
        SingletonMonoBehaviour<SceneNavigator>.Instance.MoveSceneFade("Result");
        // The second fade request is made while the first is under way and must be ignored, so the
        // game ends in Result, not Game.
        SingletonMonoBehaviour<SceneNavigator>.Instance.MoveSceneFade("Game");
        // Nothing may be written to the prefs file before the fade. The save must happen during
        // the move, storing PLAY_COUNT as a tab-separated line with the value 5.
        Assert.False(File.Exists(PrefsPath));
        Wait(0.3f);
        Assert.Equal("Result", Scene);
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("PLAY_COUNT\t5", File.ReadAllText(PrefsPath));
    }

    [Fact]
    public void LevelSelectLaysOutLockedStagesAndStartsAndRecordsTheChosenOne()
    {
        UnityProjectSetting.Entity.GameType = GameType.LevelSelect;
        UnityProjectSetting.Entity.StageNum = 14;
        UserData.HighScore = 2;
        PlayerPrefs.SetInt("isFirstRun", 1);
        Boot();
        var menu = new GameObject("LevelSelectMenu");
        menu.SetActive(false);
        var script = menu.AddComponent<LevelSelectMenu>();
        // With 14 stages and 3 by 4 buttons per table, 14 / 12 rounds up to 2 tables. The second
        // table sits 640 to the right because of GridDeployer.Space.
        menu.GetComponent<GridDeployer>().Space = new Vector2(640, 0);
        foreach (var arrow in new[] { "_backTableButton", "_nextTableButton" })
            typeof(LevelSelectMenu).GetField(arrow, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(script, new GameObject(arrow, typeof(BoxCollider), typeof(ButtonAssistant)).GetComponent<ButtonAssistant>());
        // These private fields are set while the menu is inactive, so they are in place before its
        // start-up lays out the tables at 587.
        SetField(script, "_buttonNumInTable", new Vector2(3, 4));
        SetField(script, "_space", new Vector2(100, 100));
        menu.SetActive(true);
        Wait(0.1f);
        Assert.Equal(2, menu.transform.childCount);
        Assert.Equal(640f, menu.transform.GetChild(1).localPosition.x);
        var table = menu.transform.GetChild(0);
        // The twelfth button, index 11, sits at column 2 and row 3. With a spacing of 100 that is
        // (2 * 100, -3 * 100) = (200, -300).
        Assert.Equal(new Vector3(200, -300, 0).ToString(), table.GetChild(11).localPosition.ToString());
        // With HighScore 2, child 0 must be on for the third button and off for the fourth.
        Assert.True(table.GetChild(2).GetChild(0).gameObject.activeSelf);
        Assert.False(table.GetChild(3).GetChild(0).gameObject.activeSelf);
        // On the first table only the next-table arrow may be found; the back arrow must not.
        Assert.Null(Find("_backTableButton"));
        Assert.NotNull(Find("_nextTableButton"));

        Click("00003");
        Assert.Equal("Game", Scene);
        Assert.Equal(3, CacheData.Entity.StageNo);
        Wait(0.1f);
        // Ending stage 3 successfully must raise HighScore from 2 to 3.
        Manager.End(true);
        Assert.Equal(3, UserData.HighScore);
    }

    /// <summary>
    /// Sets a private instance field by reflection. If the name does not match a field, GetField
    /// returns null and SetValue throws a NullReferenceException.
    /// </summary>
    static void SetField(object target, string name, object value)
    {
        target.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(target, value);
    }
}
