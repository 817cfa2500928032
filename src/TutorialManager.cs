/*
 * Runs the scripted tutorial as a state machine. Each frame that is neither paused nor waiting,
 * UpdateTutorialInput performs the current state's step, usually showing a text or finger hint or
 * animating a ball. The step then calls delayTimeAfter, which advances the state and starts a
 * countdown in unscaled time. Some states advance only from outside: a TutorialPointScript trigger
 * freezes time and advances the state, and each player death advances it once. SpawnPointScript
 * reads tutorialSpawnPoints, tutorialMaxRowsCube and demoPlay through Instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG;

public class TutorialManager : MonoBehaviour
{
	private static TutorialManager instance;

	public GamePlayScript _gamePlayScript; // for debugging only - not use on tutorial
	public GameObject playerLeft, playerRight;
	public PlayerScript _pLeft, _pRight;

	public GameObject fingerLeft, fingerRight;

	public List<GameObject> tutTexts;

	public List<TutorialSpawnPoints> tutorialSpawnPoints;
	/// <summary>
	/// The index of the next stored row to replay; SpawnPointScript raises it and
	/// OnTutorialEventTriggerPoint lowers it.
	/// </summary>
	[HideInInspector] public int tutorialMaxRowsCube;

	private TutorialState state;
	/// <summary>
	/// movingLeft and movingRight allow one MovePlayer run per side; while isDelay is set, Update
	/// counts down instead of running a state step.
	/// </summary>
	private bool movingLeft, movingRight, isDelay;
	public float _timeDelay;
	private int tapCount;
	[HideInInspector] public float lastTimeScale;
	[HideInInspector] public bool isPause;
	public bool demoPlay, isPass;

	public static TutorialManager Instance
	{
		get { return instance; }
	}

	void Awake()
	{
		if (instance != null && instance != this)
		{
			// A duplicate removes only this component, not its GameObject.
			Destroy(this);
		}
		else
		{
			instance = this;
		}
	}

	public enum TutorialState
	{
		Start_ShowText0,
		ShowText_1,
		ShowFingerRightAndDelay,
		HideFingerThenMoveBallRight,
		MoveBallRightBack,
		ShowText2,
		MovePlayerRight,
		Scroll,
		DelayTime_1,
		ShowText3,
		MovePlayerRightBack_ShowText3_2Finger,
		Hide2Finger_ShowText4,
		Scroll_2,
		DelayTime_2,
		Move2PlayerBack,
		Scroll_3,
		ShowText9,
		ShowText5,
		Finish
	}

	// Use this for initialization
	void Start ()
	{
		DG.Tweening.DOTween.Init (true, true, DG.Tweening.LogBehaviour.Default);
		TutorialPointScript.OnTriggerTutorialPoint += OnTutorialEventTriggerPoint;
		TutorialPointScript.OnTriggerTutorialPassPoint += OnTutorialEventTriggerPassPoint;

		demoPlay = true;
		// These subscriptions are to static events, so OnDestroy removes them to stop a destroyed
		// manager from being called.
		PlayerScript.OnPlayerDie += OnPlayerDie;

		_timeDelay = 0f;
		state = TutorialState.Start_ShowText0;

		_pLeft = playerLeft.GetComponent<PlayerScript>();
		_pRight = playerRight.GetComponent<PlayerScript>();
	}

	void OnDestroy()
	{
		TutorialPointScript.OnTriggerTutorialPoint -= OnTutorialEventTriggerPoint;
		TutorialPointScript.OnTriggerTutorialPassPoint -= OnTutorialEventTriggerPassPoint;
		PlayerScript.OnPlayerDie -= OnPlayerDie;
	}

	void Update()
	{
		if (isPause) { return; }

		if (!isDelay)
		{
			UpdateTutorialInput();
		}
		else
		{
			// Real frame time is used, so the countdown keeps running while timeScale is 0.
			_timeDelay -= Time.unscaledDeltaTime;

			if (_timeDelay <= 0.0f)
			{
				isDelay = false;
			}
		}
	}

	void OnTutorialEventTriggerPoint()
	{
		// This acts only when the counter is 2, 3 or 4: it lowers the counter so the next spawn
		// replays the row just spawned, then freezes time and moves to the next state.
		if (tutorialMaxRowsCube <= 4 && tutorialMaxRowsCube > 1) {
			--tutorialMaxRowsCube;
			Time.timeScale = 0f;

			state++;
		}

		isPass = false;
	}

	void OnTutorialEventTriggerPassPoint()
	{
		isPass = true;
	}



	public void showFinger(bool isFingerLeft, bool value) {
		if (isFingerLeft) {
			var finger = fingerLeft.GetComponent<FingerBlinkScript>();
			if (value) { finger.start(); } else { finger.stop(); }
		} else {
			var finger = fingerRight.GetComponent<FingerBlinkScript>();
			if (value) { finger.start(); } else { finger.stop(); }
		}
	}

	public void ShowFingers(bool left, bool right)
	{
		var fingerLeft = 	this.fingerLeft.GetComponent<FingerBlinkScript>();
		if (left) { fingerLeft.start(); } else { fingerLeft.stop(); }

		var fingerRight = 	this.fingerRight.GetComponent<FingerBlinkScript>();
		if (right) { fingerRight.start(); } else { fingerRight.stop(); }
	}

	public void showFingersWithoutMove(bool left, bool right)
	{
		var fingerLeft = 	this.fingerLeft.GetComponent<FingerBlinkScript>();
		if (left) { fingerLeft.startWithoutScale(); } else { fingerLeft.stop(); }

		var fingerRight = 	this.fingerRight.GetComponent<FingerBlinkScript>();
		if (right) { fingerRight.startWithoutScale(); } else { fingerRight.stop(); }
	}

	public void ShowFingers(bool finger)
	{

		ShowFingers(finger, finger);
	}

	public void ShowTutorialText(int id)
	{
		// The id is shifted by one: -1 shows tutTexts[0], and -2 matches no index, so every text
		// is hidden.
		++id;

		for (int i = 0; i < tutTexts.Count; ++i)
		{
			if (i == id)
			{
				tutTexts[i].SetActive(true);
			}
			else
			{
				tutTexts[i].SetActive(false);
			}
		}
	}

	public void UpdateTutorialInput()
	{
		float timer = 2.5f;
		switch (state)
		{
		case TutorialState.Start_ShowText0:
			{
				// This state never calls delayTimeAfter, so only an outside event moves it on.
				ShowTutorialText(-1);
				break;
			}
		case TutorialState.ShowText_1:
			{
				ShowTutorialText(0);

				delayTimeAfter (0.5f, true);
				break;
			}
		case TutorialState.ShowFingerRightAndDelay:
			{
				ShowFingers(false, true);

				delayTimeAfter (0.9f, true);
				break;
			}
		case TutorialState.HideFingerThenMoveBallRight:
			{
				ShowFingers(false, false);
				// MovePlayer is given isState false, so the state advance comes from
				// delayTimeAfter, not the coroutine.
				StartCoroutine (MovePlayer (_pRight, 1, false));

				delayTimeAfter (0.9f, true);
				break;
			}
		case TutorialState.MoveBallRightBack:
			{
				ShowFingers(false, false);
				StartCoroutine (MovePlayer (_pRight, -1, false));

				delayTimeAfter (0.15f, true);
				break;	
			}
		case TutorialState.ShowText2:
			{
				ShowTutorialText(1);

				delayTimeAfter (1f, true);
				break;
			}
		case TutorialState.MovePlayerRight:
			{
				showFingersWithoutMove(false, true);
				StartCoroutine (MovePlayer (_pRight, 1, false));

				delayTimeAfter (timer / 2f, true);
				break;
			}
		case TutorialState.Scroll:
			{
				// Time resumes and the state waits here until a trigger point or a death advances
				// it.
				Time.timeScale = 1;
				break;
			}
		case TutorialState.DelayTime_1:
			{
				ShowTutorialText(2);

				delayTimeAfter (1f, true);
				break;
			}
		case TutorialState.ShowText3:
			{
				ShowFingers(false, false);
				StartCoroutine (MovePlayer (_pRight, -1, false));

				delayTimeAfter (timer / 2f, true);
				break;
			}
		case TutorialState.MovePlayerRightBack_ShowText3_2Finger:
			{
				ShowTutorialText(3);
				ShowFingers(true, true);
				delayTimeAfter (timer / 2f + 0.5f, true);
				break;
			}
		case TutorialState.Hide2Finger_ShowText4:
			{
				StartCoroutine (MovePlayer (_pRight, 1, false));
				StartCoroutine (MovePlayer (_pLeft, 1, false));

				ShowTutorialText(1);

				ShowFingers(false, false);
				showFingersWithoutMove(true, true);
				delayTimeAfter (timer / 2f, true);
				break;
			}
		case TutorialState.Scroll_2:
			{
				Time.timeScale = 1;
				break;
			}
		case TutorialState.DelayTime_2:
			{
				ShowTutorialText(2);

				delayTimeAfter (timer / 2f, true);
				break;
			}
		case TutorialState.Move2PlayerBack:
			{
				ShowTutorialText(-2);

				ShowFingers(false, false);
				StartCoroutine (MovePlayer (_pRight, -1, false));
				StartCoroutine (MovePlayer (_pLeft, -1, false));

				delayTimeAfter (0.5f, true);
				break;
			}
		case TutorialState.Scroll_3:
			{
				Time.timeScale = 1;
				break;
			}
		case TutorialState.ShowText9:
			{
				ShowTutorialText(8);

				delayTimeAfter (timer, true);
				break;
			}
		case TutorialState.ShowText5:
			{
				ShowTutorialText(4);

				delayTimeAfter (timer, true);
				break;
			}

		case TutorialState.Finish:
			{
				// The long countdown keeps Update from running this case again, so MoveScene is
				// called once.
				delayTimeAfter (999, false);
				SceneNavigator.Instance.MoveScene("Game");
				break;
			}
		}
	}

	/// <summary>
	/// Animates a ball between A and B over 0.15s in real frame time, so it moves while time is
	/// frozen. A second call for the same side while one runs is dropped.
	/// </summary>
	IEnumerator MovePlayer(PlayerScript script, int dir, bool isState)
	{
		if (script.type == PlayerScript.PlayerType.PlayerTypeLeft)
		{
			if (movingLeft)
			{
				yield break;
			}

			movingLeft = true;
		}

		if (script.type == PlayerScript.PlayerType.PlayerTypeRight)
		{
			if (movingRight)
			{
				yield break;
			}

			movingRight = true;
		}

		var t = 0f;
		var duration = 0.15f;

		if (dir > 0)
		{
			// Forward starts t at 0 and backward at the full 0.15; with an x distance of 2, t =
			// 0.075 puts the ball 1 unit out.
			t = 0f;
		}
		else
		{
			t = duration;
		}

		SEManager.Instance.PlaySE("SE_Move");

		while (dir > 0 ? t < duration : t > 0f)
		{
			if (dir > 0)
			{
				t += Time.unscaledDeltaTime;
			}
			else
			{
				t -= Time.unscaledDeltaTime;
			}

			var posX = script.positionA.x + 
				(Mathf.Abs(script.positionB.x - script.positionA.x) * (t / duration) * (int)script.type);
			script.transform.localPosition = new Vector3(posX, script.positionA.y, script.positionA.z);

			yield return null;
		}

		// A dir of exactly 1 ends at B, and any other dir ends at A.
		if (dir == 1)
		{
			script.transform.localPosition = script.positionB;
		}
		else
		{
			script.transform.localPosition = script.positionA;
		}

		if (isState)
		{
			state++;
		}

		if (script.type == PlayerScript.PlayerType.PlayerTypeLeft)
		{
			movingLeft = false;
		}
		else
		{
			movingRight = false;
		}

		yield break;
	}

	/// <summary>
	/// The state advances at once, and the new state's step runs when the countdown reaches zero.
	/// </summary>
	void delayTimeAfter (float seond, bool isState)
	{
		_timeDelay = seond;
		isDelay = true;

		if (isState)
		{
			state++;
		}
	}

	IEnumerator DelayTime(float maxTime, bool isState)
	{
		// This returns at once if a delay is already active; otherwise it waits maxTime in
		// unscaled time before the optional advance.
		if (isDelay)
		{
			yield break;
		}

		isDelay = true;

		var countDelayTime = 0f;

		while (countDelayTime <= maxTime)
		{
			countDelayTime += Time.unscaledDeltaTime;
			yield return null;
		}

		if (isState)
		{
			state++;
		}

		yield break;
	}

	void OnPlayerDie(PlayerScript script)
	{
		// Each death moves the tutorial exactly one state forward.
		state++;
	}
}
