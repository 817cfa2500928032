/*
 * Base class for fitting UI to the screen: Start calls AdjustUI once, an empty virtual that
 * subclasses override, using static helpers that compare the screen's aspect with reference sizes.
 */
using UnityEngine;

/// <summary>
/// 画面サイズに合わせてUIを調整するクラスの基底。Startで一度AdjustUIを呼ぶ
/// </summary>
public class UIAdjuster : MonoBehaviour
{
    public enum AspectRateType
    {
        iPhone4, // 640x960
        iPhone5, // 640x1136
    }

    protected static readonly Vector2 SCREEN_SIZE_640_960 = new Vector2(640, 960);
    protected static readonly Vector2 SCREEN_SIZE_640_1136 = new Vector2(640, 1136);

    protected virtual void Start()
    {
        AdjustUI();
    }

    protected virtual void AdjustUI()
    {
    }

    /// <summary>
    /// 画面の縦横比(幅/高さ)の基準サイズに対する比率。isHeightBaseなら高さ/幅で比べる
    /// </summary>
    protected static float GetScreenSizeRate(Vector2 baseSize, bool isHeightBase)
    {
        // For example, a 640x1136 screen against the 640x960 base gives 0.5634 / 0.6667 ≈ 0.845,
        // and ≈ 1.183 when isHeightBase inverts it.
        float rate = ((float)Screen.width / Screen.height) / (baseSize.x / baseSize.y);
        return isHeightBase ? 1f / rate : rate;
    }

    /// <summary>
    /// 3:4の画面ならiPad
    /// </summary>
    protected static bool IsIpad()
    {
        // The 0.01 tolerance absorbs rounding; a 1536x2048 screen gives exactly 0.75.
        return Mathf.Abs((float)Screen.width / Screen.height - 0.75f) < 0.01f;
    }
}
