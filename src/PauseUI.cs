/*
 * Pause overlay for play. Awake treats the first child as the pause canvas and hides it. When the
 * app goes to the background, ChangeState pauses the game: it stops time, shows the canvas,
 * updates the ad state and pauses the background music. When the game ends, the canvas is hidden
 * and the pause ad state is cleared.
 */
using UnityEngine;

/// <summary>
/// ポーズUI制御クラス
/// </summary>
public class PauseUI : MonoBehaviour
{
    private GameObject _canvas = null;

    //--------------------------------------------

    [SerializeField]
    private ButtonAssistant _pauseButtonAssistant;

    [SerializeField]
    private ButtonAssistant _resumeButtonAssistant;

    private void Awake()
    {
        // The object needs at least one child, or GetChild(0) fails.
        _canvas = this.transform.GetChild(0).gameObject;
        _canvas.SetActive(false);
    }

    void Start()
    {
        SingletonMonoBehaviour<GameManager>.Instance.OnGameEnd += result =>
        {
            _canvas.SetActive(false);
            SingletonMonoBehaviour<AdManager>.Instance.UpdateAdWithPause(false);
        };
    }

    /// <summary>
    /// ポーズ遷移時処理
    /// </summary>
    /// <param name="pauseStatus"></param>
    void OnApplicationPause(bool pauseStatus)
    {
        // It pauses only when the canvas is hidden, GameManager allows pause ads and time is still
        // running. This keeps a second pause from stacking on the first, and keeps tutorial mode
        // from saving 0 as its time scale.
        if (pauseStatus && _canvas.activeSelf == false && SingletonMonoBehaviour<GameManager>.Instance.CanShowPauseAds && Time.timeScale != 0)
        {
            this.ChangeState(true);
        }
    }

    /// <summary>
    /// ポーズ画面の表示切り替え処理
    /// </summary>
    private void ChangeState(bool isPause)
    {
        // In the tutorial, the time scale before pausing is saved and restored, so a tutorial
        // running at 0.5 resumes at 0.5 rather than 1.
        if (SingletonMonoBehaviour<GameManager>.Instance.playMode == GameManager.PlayMode.PlayModeTutorial)
        {
            TutorialManager.Instance.isPause = isPause;
            if (isPause == false)
            {
                Time.timeScale = TutorialManager.Instance.lastTimeScale;
            }
            else
            {
                TutorialManager.Instance.lastTimeScale = Time.timeScale;
                Time.timeScale = 0;
            }

        }
        else
        {
            // Outside the tutorial, resuming always sets the time scale back to 1.
            Time.timeScale = isPause ? 0 : 1;
        }

        _canvas.SetActive(isPause);
        SingletonMonoBehaviour<AdManager>.Instance.UpdateAdWithPause(isPause);

        if (isPause)
        {
            SingletonMonoBehaviour<BGMManager>.Instance.Pause();
        }
        else
        {
            SingletonMonoBehaviour<BGMManager>.Instance.Resume();
        }
    }
}
