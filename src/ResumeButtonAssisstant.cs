using UnityEngine;

public class ResumeButtonAssisstant : ButtonAssistant
{
	[SerializeField]
	private GameObject _canvas;
	// falseなら非表示(表示中ではない)
	private bool pauseStatus = true;

	// 繰り返しポーズ解除
	protected override void OnClickButton()
	{
		// The button sits in the pause panel, so while it can be clicked the panel shows and the
		// click resumes play.
		this.pauseStatus = !this._canvas.activeSelf;
		this.ChangeState(this.pauseStatus);
	}

	/// <summary>
	/// state変更
	/// </summary>
	/// <param name="isPause"></param>
	private void ChangeState(bool isPause)
	{
		// Same steps as PauseButtonAssisstant.ChangeState. The tutorial scale is saved on pause
		// and restored on resume.
		if (SingletonMonoBehaviour<GameManager>.Instance.playMode == GameManager.PlayMode.PlayModeTutorial)
		{
			TutorialManager.Instance.isPause = isPause;
			if (!isPause)
			{
				Time.timeScale = TutorialManager.Instance.lastTimeScale;
			}
			else
			{
				TutorialManager.Instance.lastTimeScale = Time.timeScale;
				Time.timeScale = 0f;
			}
		}
		else
		{
			Time.timeScale = isPause ? 0 : 1;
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
