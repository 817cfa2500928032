/*
 * Player data kept in PlayerPrefs through PlayerPrefsUtility. The scalar properties read or write
 * their key on every access. The per-stage high-score dictionary is loaded once, cached, and
 * written back only when Save runs, which also flushes PlayerPrefs to disk. Setting IsMute stores
 * the value first and then raises OnChangeMuteSetting with it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// PlayerPrefsに保存するユーザーデータ
/// </summary>
public static class UserData
{
    private const string HIGH_SCORE = "HIGH_SCORE";
    private const string HIGH_SCORE_DICT = "HIGH_SCORE_DICT";
    private const string PLAY_COUNT = "PLAY_COUNT";
    private const string TIME_OF_PUSHED_HOUSE_AD_BUTTON = "TIME_OF_PUSHED_HOUSE_AD_BUTTON";
    private const string IS_MUTE = "IS_MUTE";

    private static Dictionary<string, int> _highScoreDict;

    /// <summary>
    /// Starts with an empty handler, so it can be raised without a null check even when nobody has
    /// subscribed.
    /// </summary>
    public static event Action<bool> OnChangeMuteSetting = (a) => { };

    public static int HighScore
    {
        get { return PlayerPrefsUtility.Load(HIGH_SCORE, 0); }
        set { PlayerPrefsUtility.Save(HIGH_SCORE, value); }
    }

    /// <summary>
    /// ステージごとのハイスコア。書き換えた内容はSaveで保存される
    /// </summary>
    public static Dictionary<string, int> HighScoreDict
    {
        get
        {
            if (_highScoreDict == null) _highScoreDict = PlayerPrefsUtility.LoadDict<string, int>(HIGH_SCORE_DICT);
            return _highScoreDict;
        }
    }

    public static int PlayCount
    {
        get { return PlayerPrefsUtility.Load(PLAY_COUNT, 0); }
        set { PlayerPrefsUtility.Save(PLAY_COUNT, value); }
    }

    public static DateTime TimeOfPushedHouseAdButton
    {
        // Gives DateTime.MinValue when no time has been stored yet.
        get { return PlayerPrefsUtility.Load(TIME_OF_PUSHED_HOUSE_AD_BUTTON, DateTime.MinValue); }
        set { PlayerPrefsUtility.Save(TIME_OF_PUSHED_HOUSE_AD_BUTTON, value); }
    }

    public static bool IsMute
    {
        get { return PlayerPrefsUtility.Load(IS_MUTE, false); }
        set
        {
            PlayerPrefsUtility.Save(IS_MUTE, value);
            OnChangeMuteSetting(value);
        }
    }

    public static void Save()
    {
        // Skipped when the dictionary was never read, so the stored copy is not overwritten by a
        // cache that was never loaded.
        if (_highScoreDict != null) PlayerPrefsUtility.SaveDict(HIGH_SCORE_DICT, _highScoreDict);
        PlayerPrefs.Save();
    }
}
