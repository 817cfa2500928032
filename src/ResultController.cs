/*
 * Removes the result screen's input blocker at start. On every third play with ads not removed and
 * a previous scene other than Ball, it waits 0.01 seconds first; otherwise it removes the blocker
 * at once. For example, PlayCount 6 waits, 7 does not.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class ResultController : SingletonMonoBehaviour<ResultController>
{
	[SerializeField]
	private GameObject _dialogRect;
	[SerializeField]
	private GameObject closeButton;
	[SerializeField]
	private GameObject _blockRect;

	// リザルトから戻ってきた時はfalseにする。
	private bool _showInterstitial = true;

	/// <summary>
	/// Nothing in this class reads this flag.
	/// </summary>
	public bool ShowInterstial
	{
		get { return this._showInterstitial; }
		set { this._showInterstitial = value; }
	}

	// Use this for initialization
	private IEnumerator Start()
	{
		if (UserData.PlayCount % 3 == 0 && PlayerPrefs.GetInt("NO_ADS", 0) == 0 &&
		    SingletonMonoBehaviour<SceneNavigator>.Instance.BeforeSceneName != "Ball")
		{
			yield return new WaitForSeconds(0.01f);
			this._blockRect.SetActive(false);
		}
		else
		{
			this._blockRect.SetActive(false);
		}
	}
}
