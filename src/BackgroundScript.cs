using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// テーマ背景の色。スコアがColorBalanceの段階を越えると背景とかすみの色を変える
/// </summary>
public class BackgroundScript : MonoBehaviour
{
    private static BackgroundScript instance;

    public int currentColorIndex;
    public Color[] mStartColors;
    public Color[] mEndColors;
    public Color[] hazeColors;
    // スコアの昇順
    public List<ColorBalance> colorBalance;

    public event Action<Color> OnHazeChangeColor = (c) => { };

    public static BackgroundScript Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        SingletonMonoBehaviour<GameManager>.Instance.OnChangeScore += OnChangeScore;
    }

    private void OnChangeScore(int score)
    {
        // スコア以下で最後の段階の色
        int colorIndex = currentColorIndex;
        foreach (ColorBalance balance in colorBalance)
        {
            if (score >= balance.score)
            {
                colorIndex = balance.colorIndex;
            }
        }
        if (colorIndex == currentColorIndex) return;

        currentColorIndex = colorIndex;
        // 続けてプレイした時に読み込む
        PlayerPrefs.SetInt("CURRENT_COLOR_INDEX", currentColorIndex);
        foreach (DynamicBack dynamicBack in GetComponentsInChildren<DynamicBack>())
        {
            dynamicBack.ChangeTweenColorInMiddle();
        }
        OnHazeChangeColor(hazeColors[currentColorIndex]);
    }
}
