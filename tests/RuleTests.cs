/*
 * Checks, one at a time, the helpers and rules the jobs depend on: prefs storage, random draws,
 * vector angles, object pooling, per-stage high scores, background tiers, UI scaling, localisation
 * and the Tenjin instance cache. Most tests call the helpers directly. The ones that need a
 * running game call StartGame or Boot first. Tests that change the static screen height or the
 * culture restore it in finally, so later tests are not affected.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on, related cases together.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void PlayerPrefsUtilityRoundTripsAndFallsBackToDefaults()
    {
        PlayerPrefsUtility.Save("flag", true);
        PlayerPrefsUtility.Save("off", false);
        var when = new DateTime(2026, 12, 14, 8, 30, 0, DateTimeKind.Utc);
        PlayerPrefsUtility.Save("when", when);
        PlayerPrefsUtility.Save("money", 12.5m);
        PlayerPrefsUtility.SaveDict("dict", new Dictionary<string, int> { { "3", 7 } });
        Assert.True(PlayerPrefsUtility.Load("flag", false));
        Assert.False(PlayerPrefsUtility.Load("off", true));
        Assert.Equal(when, PlayerPrefsUtility.Load("when", DateTime.MinValue));
        // The DateTime must come back with its Utc kind, not just the same ticks.
        Assert.Equal(DateTimeKind.Utc, PlayerPrefsUtility.Load("when", DateTime.MinValue).Kind);
        Assert.Equal(12.5m, PlayerPrefsUtility.Load("money", 0m));
        Assert.Equal(7, PlayerPrefsUtility.LoadDict<string, int>("dict")["3"]);
        Assert.Equal(5, PlayerPrefsUtility.Load("missing", 5));
        // A list key that was never saved must load as an empty list rather than null.
        Assert.Empty(PlayerPrefsUtility.LoadList<int>("missing"));
        PlayerPrefs.SetString("count", "x");
        // A string that cannot be read as an int must load as 0, not as the default 9 that was
        // passed.
        Assert.Equal(0, PlayerPrefsUtility.Load("count", 9));
    }

    [Fact]
    public void ProbabilityFollowsPercentsAndWeights()
    {
        for (int i = 0; i < 200; i++)
        {
            // Over 200 tries, 0 percent must never hit, 100 percent must always hit, and a key
            // with weight 0 must never be drawn.
            Assert.False(ProbabilityCalclator.DetectFromPercent(0));
            Assert.True(ProbabilityCalclator.DetectFromPercent(100));
            Assert.Equal("b", ProbabilityCalclator.DetermineFromDict(new Dictionary<string, int> { { "a", 0 }, { "b", 5 } }));
        }
        int hits = 0;
        for (int i = 0; i < 4000; i++) if (ProbabilityCalclator.DetectFromPercent(12.5f)) hits++;
        // 12.5 percent of 4000 tries is about 500 hits, and the range allows 120 either way.
        Assert.InRange(hits, 380, 620);
        int heavy = 0;
        for (int i = 0; i < 4000; i++) if (ProbabilityCalclator.DetermineFromDict(new Dictionary<string, float> { { "x", 1f }, { "y", 3f } }) == "y") heavy++;
        // Weights of 1 and 3 give y three draws in four, about 3000 of 4000, and the range allows
        // 200 either way.
        Assert.InRange(heavy, 2800, 3200);
    }

    [Fact]
    public void VectorCalculatorGivesAnglesAndUnitDirections()
    {
        // From (1, 1) to (1, 3) the difference is (0, 2), straight up, so the angle is 90 degrees.
        // From the origin to (-1, -1) it is -135.
        Assert.Equal(90f, VectorCalculator.GetAim(new Vector2(1, 1), new Vector2(1, 3)), 3);
        Assert.Equal(-135f, VectorCalculator.GetAim(Vector2.zero, new Vector2(-1, -1)), 3);
        // The difference (0, 3, 4) has length 5, so the unit direction is (0, 0.6, 0.8).
        var dir = VectorCalculator.GetDirection(new Vector3(1, 0, 0), new Vector3(1, 3, 4));
        Assert.Equal(new Vector3(0, 0.6f, 0.8f).ToString(), dir.ToString());
    }

    [Fact]
    public void RecyclingPoolReusesReleasedObjects()
    {
        var prefab = new GameObject("Bullet");
        // The prefab is kept under the host's prefab holder and registered at the path that
        // Get("Bullet") loads from.
        prefab.transform.SetParent(EngineHost.PrefabHolder);
        EngineHost.RegisterAsset("Prefab/RecyclingObject/Bullet", prefab);
        var pool = new GameObject("Pool").AddComponent<RecyclingObjectPool>();
        var first = pool.Get("Bullet");
        Assert.Equal("Bullet", first.name);
        Assert.True(first.activeSelf);
        var second = pool.Get("Bullet");
        Assert.NotSame(first, second);
        pool.Release(first);
        Assert.False(first.activeSelf);
        // A released object is deactivated, and the next Get must hand back that same object
        // rather than make a new one.
        Assert.Same(first, pool.Get("Bullet"));
    }

    [Fact]
    public void ModeSelectKeepsAHighScorePerStage()
    {
        StartGame();
        UnityProjectSetting.Entity.GameType = GameType.ModeSelect;
        CacheData.Entity.StageNo = 2;
        // Stage 2 holds a best of 5. Ending with 3 must leave it at 5, mark no new record, add no
        // entry for stage 1 and leave the single HighScore at 0.
        UserData.HighScoreDict["2"] = 5;
        Manager._score = 3;
        Manager.End(false);
        Assert.Equal(5, UserData.HighScoreDict["2"]);
        Assert.False(CacheData.Entity.IsNewRecored);
        Assert.False(UserData.HighScoreDict.ContainsKey("1"));
        Assert.Equal(0, UserData.HighScore);
    }

    [Fact]
    public void BackgroundChangesColourWhenTheScoreCrossesATier()
    {
        StartGame();
        var background = BackgroundScript.Instance;
        Color haze = default;
        background.OnHazeChangeColor += c => haze = c;
        // After 19 points the colour index is still 0. The twentieth point crosses a tier, so the
        // index becomes 1 and is saved. The haze event and the Haze sprite must both take
        // hazeColors[1].
        Manager.AddScore(19);
        Assert.Equal(0, background.currentColorIndex);
        Manager.AddScore(1);
        Assert.Equal(1, background.currentColorIndex);
        Assert.Equal(1, PlayerPrefs.GetInt("CURRENT_COLOR_INDEX"));
        Assert.Equal(background.hazeColors[1], haze);
        Assert.Equal(background.hazeColors[1], Find("Haze").GetComponent<UISprite>().color);
    }

    [Fact]
    public void UIScaleGrowsOnTallScreensAndIsFixedOnIpad()
    {
        Screen.width = 640;
        Screen.height = 1386;
        try
        {
            Boot();
            Wait(0.1f);
            // At 640x1386 the rate is (640/1386)/(640/1136) = 1136/1386, about 0.820. The scale is
            // then 1 + 0.5 × (1/0.820 - 1), about 1.110.
            float rate = (640f / 1386f) / (640f / 1136f);
            Assert.Equal(1f + 0.5f * (1f / rate - 1f), Find("UI Root").transform.localScale.x, 4);
            EngineHost.Reset();
            GameScenes.Register();
            // At 640x853 the screen is about 3:4, and the scale must stay exactly 1.
            Screen.height = 853;
            Boot();
            Wait(0.1f);
            Assert.Equal(1f, Find("UI Root").transform.localScale.x, 4);
        }
        finally
        {
            // Screen is static and shared by all tests, so the height goes back to 1136 even if an
            // assertion fails.
            Screen.height = 1136;
        }
    }

    [Fact]
    public void LocalizeImageUsesTheJapaneseSpriteOnlyUnderJapanese()
    {
        var culture = CultureInfo.CurrentUICulture;
        try
        {
            CultureInfo.CurrentUICulture = new CultureInfo("ja-JP");
            Boot();
            Click("TitleHelp");
            Wait(0.1f);
            Assert.Equal("title_logo_ja", Find("Logo").GetComponent<UISprite>().spriteName);
            CultureInfo.CurrentUICulture = new CultureInfo("en-US");
            // Restart boots again under the English culture, keeping the saved prefs. The logo
            // must then get an empty sprite name instead of the Japanese one.
            Restart();
            Click("TitleHelp");
            Wait(0.1f);
            Assert.Equal("", Find("Logo").GetComponent<UISprite>().spriteName);
        }
        finally
        {
            CultureInfo.CurrentUICulture = culture;
        }
    }

    [Fact]
    public void TenjinMakesOneInstancePerKey()
    {
        // getInstance must return the same object for a repeated key and a different one for a new
        // key, each storing its key as apiKey.
        var a = Tenjin.getInstance("key-a");
        Assert.Same(a, Tenjin.getInstance("key-a"));
        Assert.NotSame(a, Tenjin.getInstance("key-b"));
        Assert.Equal("key-a", a.apiKey);
    }
}
