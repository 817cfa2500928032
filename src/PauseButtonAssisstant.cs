/*
 * Toggles the pause panel from the button and also pauses when the app returns from the
 * background. Each change sets time scale, panel visibility, ad display and BGM together. Tutorial
 * play saves and restores its own time scale through TutorialManager. At game end the panel closes
 * and the button is disabled.
 */
using UnityEngine;

public class PauseButtonAssisstant : ButtonAssistant
{
	[SerializeField]
	private GameObject _canvas;
	// falseなら非表示(表示中ではない)
	private bool pauseStatus;

	// Use this for initialization
	private void Start()
	{
		SingletonMonoBehaviour<GameManager>.Instance.OnGameEnd += ((bool obj) =>
		{
			_canvas.SetActive(false);
			this.DisableButton();
            SingletonMonoBehaviour<AdManager>.Instance.UpdateAdWithPause(false);
		});
	}

	/// <summary>
	/// アプリがバックグラウンドから復帰したとき、ゲームをポーズ状態にする
	/// </summary>
	/// <param name="pauseStatus"></param>
	private void OnApplicationPause(bool pauseStatus)
    {
        // A false pauseStatus means the app is resuming. The pause is skipped if the panel is
        // already open or showAdWhenRetry is set.
        if (!pauseStatus && !_canvas.activeSelf && !SingletonMonoBehaviour<MainManager>.Instance.showAdWhenRetry)
        {
            pauseStatus = true;
            this.ChangeState(pauseStatus);
        }
    }

	// 繰り返しポーズ解除
	protected override void OnClickButton()
	{
		// Hidden panel pauses, shown panel resumes.
		this.pauseStatus = !this._canvas.activeSelf;
		this.ChangeState(this.pauseStatus);
	}

	/// <summary>
	/// state変更
	/// </summary>
	/// <param name="isPause"></param>
	private void ChangeState(bool isPause)
	{
		if (SingletonMonoBehaviour<GameManager>.Instance.playMode == GameManager.PlayMode.PlayModeTutorial)
		{
			TutorialManager.Instance.isPause = isPause;
			if (!isPause)
			{
				Time.timeScale = TutorialManager.Instance.lastTimeScale;
			}
			else
			{
				// Saved before zeroing, so a tutorial running at 0.5 resumes at 0.5 rather than 1.
				TutorialManager.Instance.lastTimeScale = Time.timeScale;
				Time.timeScale = 0f;
			}
		}
		else
		{
			Time.timeScale = (isPause) ? 0 : 1;
		}
		this._canvas.SetActive(isPause);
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
