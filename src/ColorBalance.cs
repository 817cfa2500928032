using System;
using UnityEngine;

/// <summary>
/// Serializable so Unity can show and save these pairs in the Inspector.
/// </summary>
[System.Serializable]
public struct ColorBalance {

    /// <summary>
    /// スコア
    /// </summary>
    public int score;

    /// <summary>
    /// 色Index
    /// </summary>
    public int colorIndex;

}
