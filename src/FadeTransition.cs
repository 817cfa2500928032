/*
 * Draws a full-screen black overlay and fades it in real time, ignoring timeScale. FadeOut raises
 * the alpha from 0 to 1. When it reaches 1, FadeOutEnd notifies the SceneNavigator on the same
 * GameObject. A later FadeIn call lowers the alpha back to 0 and ends the fade. FadeIn on its own
 * does nothing, because only FadeOut sets _isFading, and both Update and OnGUI skip all work while
 * it is false.
 */
using System.Collections;
using UnityEngine;

public class FadeTransition : MonoBehaviour
{
    /// <summary>
    /// フェードのステータス
    /// </summary>
    private enum Status
    {
        WaitFadeOut,
        FadeOut,
        WaitFadeIn,
        FadeIn,
    }

    /// <summary>
    /// フェードアウト時間(秒)
    /// </summary>
    public const float FADE_TIME = 0.2f;

    private Status _status;
    /// <summary>
    /// フェード用の真っ黒テクスチャ
    /// </summary>
    private Texture2D _blackTexture;
    /// <summary>
    /// アルファ値
    /// </summary>
    private float _fadeAlpha;
    private bool _isFading;

    /// <summary>
    /// fadeを表示するためのblack textureを作成します。
    /// </summary>
    IEnumerator CreateBlackTexture()
    {
        // The texture is assigned before the first yield, so OnGUI starts this coroutine only
        // once.
        _blackTexture = new Texture2D(32, 32, TextureFormat.RGB24, false);

        // ReadPixels copies from the rendered screen, so it waits until the frame has finished
        // drawing.
        yield return new WaitForEndOfFrame();

        _blackTexture.ReadPixels(new Rect(0, 0, 32, 32), 0, 0, false);
        _blackTexture.SetPixel(0, 0, Color.white);
        _blackTexture.Apply();
    }

    /// <summary>
    /// フェードを開始する
    /// </summary>
    public void FadeIn()
    {
        _status = Status.FadeIn;
    }

    /// <summary>
    /// フェードイン終了時の処理
    /// </summary>
    private void FadeInEnd()
    {
        _isFading = false;
        _status = Status.WaitFadeOut;
    }

    /// <summary>
    /// フェードを開始する
    /// </summary>
    public void FadeOut()
    {
        _isFading = true;
        _fadeAlpha = 0.0f;
        _status = Status.FadeOut;
    }

    /// <summary>
    /// フェードアウト終了時の処理
    /// </summary>
    private void FadeOutEnd()
    {
        _status = Status.WaitFadeIn;
        this.GetComponent<SceneNavigator>().FadeOutEnd();
    }

    /// <summary>
    /// 実際にフェードの処理を行います。
    /// </summary>
    void Update()
    {
        if (!_isFading)
        {
            return;
        }

        if (_status == Status.FadeOut && _fadeAlpha != 1f)
        {
            // Each step is frame time divided by 0.2 s. At 60 fps that is about 0.083 per frame,
            // so the fade takes about 12 frames. The last step can push the alpha past 1, but the
            // status change then stops further growth.
            _fadeAlpha += Time.unscaledDeltaTime / FADE_TIME;

            if (_fadeAlpha >= 1f)
            {
                this.FadeOutEnd();
            }
        }
        else if (_status == Status.FadeIn && _fadeAlpha != 0f)
        {
            _fadeAlpha -= Time.unscaledDeltaTime / FADE_TIME;

            if (_fadeAlpha <= 0f)
            {
                this.FadeInEnd();
            }
        }
    }

    /// <summary>
    /// GUIの処理を行います。
    /// </summary>
    void OnGUI()
    {
        if (!_isFading)
        {
            return;
        }

        if (_blackTexture == null)
        {
            StartCoroutine("CreateBlackTexture");
        }

        // The black tint with alpha _fadeAlpha makes the drawn texture solid black at that
        // opacity, whatever pixels it holds.
        GUI.color = new Color(0.0f, 0.0f, 0.0f, _fadeAlpha);
        GUI.DrawTexture(new Rect(0.0f, 0.0f, Screen.width, Screen.height), _blackTexture);
    }
}
