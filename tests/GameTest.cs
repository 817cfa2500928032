using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a reset engine, empty PlayerPrefs and the player's own scenes and
/// assets, and drives the game only as the player program does.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected static readonly string PrefsPath = Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.txt");
    protected readonly StringWriter Output = new StringWriter();
    readonly TextWriter _console = Console.Out;
    readonly bool[] _held = new bool[2];

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", PrefsPath);
        File.Delete(PrefsPath);
        EngineHost.Reset();
        CacheData.Entity.StageNo = 1;
        CacheData.Entity.IsClear = CacheData.Entity.IsNewRecored = false;
        CacheData.Entity.CurrentScore = 0;
        UnityProjectSetting.Entity.GameType = GameType.Mini;
        typeof(UserData).GetField("_highScoreDict", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        UnityEngine.Random.InitState(7);
        GameScenes.Register();
        Console.SetOut(Output);
    }

    public void Dispose() { Console.SetOut(_console); }

    protected static void Boot() { EngineHost.Boot(typeof(MainManager).Assembly); }

    /// <summary>Reboots on what the last run saved, as a restart of the app does.</summary>
    protected static void Restart()
    {
        EngineHost.Reset();
        GameScenes.Register();
        Boot();
    }

    protected static void Wait(float seconds) { EngineHost.Run(seconds); }

    protected static void Click(string name)
    {
        Assert.True(EngineHost.Click(name), "nothing to press: " + name);
        EngineHost.Frame();
    }

    protected static GameObject Find(string name) { return EngineHost.Find(name); }
    protected static string Scene { get { return SceneManager.GetActiveScene().name; } }
    protected static string Text(string name) { return Find(name).GetComponent<UILabel>().text; }
    protected static GameManager Manager { get { return SingletonMonoBehaviour<GameManager>.Instance; } }

    /// <summary>From the title to a round that has begun (the tutorial already seen).</summary>
    protected static void StartGame()
    {
        PlayerPrefs.SetInt("isFirstRun", 1);
        Boot();
        Click("TitleHelp");
        Click("ButtonStart");
        Assert.Equal("Game", Scene);
        Wait(0.1f);
    }

    /// <summary>Plays as a person would: holds a side while the next cube on it is in the inner
    /// lane, where that ball rests, and lets go otherwise.</summary>
    protected void Play(float seconds)
    {
        for (int i = 0; i < seconds * 60; i++)
        {
            var cubes = GamePlayScript.Instance.spawnPointScript.activeCubes
                .Where(c => c.gameObject.activeSelf && c.transform.localPosition.z > -1f).ToList();
            for (int side = 0; side < 2; side++)
            {
                var next = cubes.Where(c => c.transform.localPosition.x < 0 == (side == 0))
                    .OrderBy(c => c.transform.localPosition.z).FirstOrDefault();
                bool hold = next != null && Math.Abs(next.transform.localPosition.x) < 1f;
                if (hold && !_held[side]) EngineHost.Touch(side, side == 0 ? 100 : 540, 500);
                if (!hold && _held[side]) EngineHost.Release(side);
                _held[side] = hold;
            }
            EngineHost.Frame();
        }
        for (int side = 0; side < 2; side++)
            if (_held[side]) { EngineHost.Release(side); _held[side] = false; }
    }

    /// <summary>Lets the rows come with no input until the balls die.</summary>
    protected static void Die()
    {
        Wait(0.1f);
        for (int i = 0; i < 60 * 30 && !Find("PlayerLeft").GetComponent<PlayerScript>().isDead; i++) EngineHost.Frame();
        Assert.True(Find("PlayerLeft").GetComponent<PlayerScript>().isDead);
    }
}
