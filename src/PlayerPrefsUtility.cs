/*
 * Typed save and load helpers over PlayerPrefs. int and float go to PlayerPrefs' own int and float
 * slots, while decimal, DateTime, bool, lists and dictionaries are all written as strings. Each
 * Load returns the caller's default, or a new empty collection, when the key is absent; otherwise
 * it reads the slot its matching Save wrote, so a key must be read back with the type it was saved
 * with. Lists and dictionaries pass through the private Serialize and Deserialize pair, which uses
 * BinaryFormatter bytes encoded as Base64 text.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// PlayerPrefsのユーティリティメソッドを定義したクラス
/// </summary>
public static class PlayerPrefsUtility
{
    /// <summary>
    /// 保存メソッド
    /// </summary>
    public static void Save(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }
    
    public static void Save(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }

    public static void Save(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public static void Save(string key, decimal value)
    {
        // Stored as text; the decimal Load overload turns it back with decimal.Parse.
        PlayerPrefs.SetString(key, value.ToString());
    }

    public static void Save(string key, DateTime value)
    {
        // ToBinary packs the ticks and the Kind into one long, which is kept as digits; the
        // DateTime Load reverses this with Convert.ToInt64 and DateTime.FromBinary.
        PlayerPrefs.SetString(key, value.ToBinary().ToString());
    }

    public static void Save(string key, bool value)
    {
        // A bool is stored as a string: true writes the key itself as the value, false writes an
        // empty string. Load counts any non-empty text as true, and because false still creates
        // the key, a stored false reads as false rather than the default.
        if (value)
        {
            PlayerPrefs.SetString(key, key);
        }
        else {
            PlayerPrefs.SetString(key, string.Empty);
        }
    }

    public static void SaveList<Value>(string key, List<Value> value)
    {
        PlayerPrefs.SetString(key, Serialize(value));
    }

    public static void SaveDict<Key, Value>(string key, Dictionary<Key, Value> value)
    {
        PlayerPrefs.SetString(key, Serialize(value));
    }

    /// <summary>
    /// 読み込みメソッド
    /// </summary>
    public static int Load(string key, int defaultValue)
    {
        if (!PlayerPrefs.HasKey(key)) return defaultValue;
        return PlayerPrefs.GetInt(key);
    }


    public static float Load(string key, float defaultValue)
    {
        if (!PlayerPrefs.HasKey(key)) return defaultValue;
        return PlayerPrefs.GetFloat(key);
    }

    public static string Load(string key, string defaultValue)
    {
        if (!PlayerPrefs.HasKey(key)) return defaultValue;
        return PlayerPrefs.GetString(key);
    }

    public static decimal Load(string key, decimal defaultValue)
    {
        if (!PlayerPrefs.HasKey(key)) return defaultValue;
        // Throws a FormatException if the key holds text that is not a decimal, for example a
        // value written by the bool or string overload.
        return decimal.Parse(PlayerPrefs.GetString(key));
    }

    public static DateTime Load(string key, DateTime defaultValue) {
        if (!PlayerPrefs.HasKey(key)) return defaultValue;
        return DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString(key)));
    }

    public static bool Load(string key, bool defaultValue)
    {
        if (!PlayerPrefs.HasKey(key)) return defaultValue;
        return !PlayerPrefs.GetString(key).IsNullOrEmpty();
    }

    public static List<Value> LoadList<Value>(string key)
    {
        // An absent key yields a new empty list; there is no default parameter for collections.
        if (!PlayerPrefs.HasKey(key)) return new List<Value>();
        return Deserialize<List<Value>>(PlayerPrefs.GetString(key));
    }

    public static Dictionary<Key, Value> LoadDict<Key, Value>(string key)
    {
        if (!PlayerPrefs.HasKey(key)) return new Dictionary<Key, Value>();
        return Deserialize<Dictionary<Key, Value>>(PlayerPrefs.GetString(key));
    }

    /// <summary>
    /// オブジェクトを文字列に変換する
    /// </summary>
    /// <typeparam name="ObjectType">変換対象の型</typeparam>
    /// <param name="obj">シリアライズしたいオブジェクト</param>
    /// <returns>変換後文字列</returns>
    private static string Serialize<ObjectType>(ObjectType obj)
    {
        BinaryFormatter bf = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();
        bf.Serialize(ms, obj);
        // The Base64 text is what goes into PlayerPrefs; Deserialize decodes it and reads one
        // object back.
        return Convert.ToBase64String(ms.GetBuffer());
    }

    /// <summary>
    /// PlayerPrefsで保存した文字列を復元する
    /// </summary>
    /// <param name="str">復元する文字列</param>
    /// <returns>復元した結果</returns>
    private static ObjectType Deserialize<ObjectType> (string str) 
    {
        BinaryFormatter bf = new BinaryFormatter();
        MemoryStream ms = new MemoryStream(Convert.FromBase64String(str));
        // The cast throws an InvalidCastException if the stored object is not of the requested
        // type, such as a list read back with LoadDict.
        return (ObjectType)bf.Deserialize(ms);
    }

}
