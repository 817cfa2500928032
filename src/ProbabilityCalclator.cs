/*
 * Random yes/no decisions from a percentage, and weighted picks of a dictionary key. Both draw
 * from UnityEngine.Random, so they share its global state and seed. The int overloads only convert
 * their input and hand it to the float versions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// 確率計算をするクラス
/// </summary>
public static class ProbabilityCalclator {



    /// <summary>
    /// パーセントから True / Falseを決定する
    /// </summary>
    /// <param name="percent">パーセント</param>
    /// <returns>True / False</returns>
    public static bool DetectFromPercent(int percent)
    {
        return DetectFromPercent((float)percent);
    }

    /// <summary>
    /// パーセントから True / Falseを決定する
    /// </summary>
    /// <param name="percent">パーセント</param>
    /// <returns>True / False</returns>
    public static bool DetectFromPercent(float percent)
    {
        int keta = 0;

        // Counts the digits after the decimal point in invariant-culture text, so fractional
        // percents keep their precision.
        if (percent.ToString(CultureInfo.InvariantCulture).IndexOf(".") > 0)
        {
            keta = percent.ToString(CultureInfo.InvariantCulture).Split(".")[1].Length;
        }

        // 10の累乗数
        int targetPercent = (int)(Mathf.Pow(10f, keta));

        // 母数
        int mother = 100 * targetPercent;

        // 子数
        int child = (int)(targetPercent * percent);

        // The int Range excludes its maximum, so draws run from 0 to mother-1. At 100 percent
        // child equals mother and the result is always true; at 0 or below it is never true.
        return (UnityEngine.Random.Range(0, mother) < child);
    }

    /// <summary>
    /// 出現率が設定されたDictionaryから抽選を行う
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="targetDict">出現率設定Dictionary</param>
    /// <returns>指定されたキー</returns>
    public static T DetermineFromDict<T>(Dictionary<T, int> targetDict)
    {
        Dictionary<T, float> newDict = new Dictionary<T, float>();

        // floatのDictionaryに変換
        foreach (KeyValuePair<T, int> kv in targetDict)
        {
            newDict.Add(kv.Key, kv.Value);
        }

        return DetermineFromDict(newDict);
    }

    /// <summary>
    /// 出現率が設定されたDictionaryから抽選を行う
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="targetDict">出現率設定Dictionary</param>
    /// <returns>指定されたキー</returns>
    public static T DetermineFromDict<T>(Dictionary<T, float> targetDict)
    {
        // 重み付き抽選。重みの合計に収まるRandom値を出し、それを重みの増分で減算していく
        float allWeight = 0f;
        foreach(float point in targetDict.Values) { allWeight += point; }
        
        // 乱数
        float randPoint = UnityEngine.Random.Range(0f, allWeight);

        // 減算していく
        foreach (KeyValuePair<T, float> kv in targetDict)
        {
            randPoint -= kv.Value;
            // Example: weights A=1 and B=3 give allWeight 4. A draw of 2.5 becomes 1.5 after A and
            // -1.5 after B, so B is returned.
            if (randPoint < 0)
            {
                // ０より小さくなったRandomValueのDictionary Keyを返却する
                return kv.Key;
            }
        }
        // This point is reached when every weight is zero, or when the float Range returns exactly
        // allWeight and the value never drops below zero.
        Debug.LogError("抽選ができませんでした");

        // 重みのある最後のキーを返却する（どのキーにも重みがなければ先頭のキー）
        List<T> keys = new List<T>(targetDict.Keys);
        // FindLastIndex returns -1 when no weight is positive, and Math.Max turns that into 0. An
        // empty dictionary still throws here, because keys[0] does not exist.
        return keys[Math.Max(0, keys.FindLastIndex(key => targetDict[key] > 0))];
    }

}
