/*
 * Runs the scrolling play loop as one static instance. Until the run ends, each frame raises
 * scrollSpeed toward a tier chosen by score and spawns cube lines after a random scroll distance.
 * Cubes read scrollSpeed and isOver from here and return through spawnPointScript.
 * ScrollDelayEndAnimation starts the ending: speed decays over maxDieCountDown while a second
 * coroutine offers a continue or ends the game, then sets isOver and stops the background. It also
 * shakes the camera and hit-tests the pause button area.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GamePlayScript : MonoBehaviour {

	private static GamePlayScript instance;

	public GameObject spawnPointCube;
	[HideInInspector] public SpawnPointScript spawnPointScript;

	float spawnDistance;
	float distanceCount;
	bool isRandomSpawn;

	bool isSpeedUp;
	float nextScrollSpeed;
	float nextScrollSpeedDuration;

	public float maxDieCountDown;
	[HideInInspector] public bool isOver;
	[HideInInspector] public bool isDelayOver;

	Transform camTransform;
	Vector3 camLocalPos;

	public static GamePlayScript Instance
	{
		get
		{
			return instance;
		}
	}
	
	void Awake()
	{
		if( instance != null && instance != this )
		{
			// Destroys only this duplicate component, and the existing instance is kept.
			DestroyObject( this );
			return;
		}
		instance = this;
	}

	void Start () {

		spawnPointScript = spawnPointCube.GetComponent<SpawnPointScript>();
		camLocalPos = Camera.main.transform.position;
	}

	public float scrollSpeed;

	[Space(10f)]
	[Header("====Spawn Distance ====")]
	[Space(0f)]
	public List<SpeedBalance> speedBalance;

	[Space(10f)]
	[Header("====Spawn Distance ====")]
	[Space(0f)]
	public List<SpawnDistance> spawnDistanceData ;

	void Update () {

		if (isOver || Time.timeScale == 0f)
		{
			return;
		}

		// Once ScrollDelayEndAnimation sets isDelayOver, spawning and speed-ups stop.
		if (!isDelayOver) {
			UpdateSpeed ();
			UpdateSpawnCube ();
		}
	}

	void UpdateSpawnCube()
	{
		if (SingletonMonoBehaviour<GameManager>.Instance.playMode != GameManager.PlayMode.PlayModeTutorial)
		{
			// 랜덤 스폰
			if (isRandomSpawn)
			{
				distanceCount += scrollSpeed * Time.deltaTime;
				if (distanceCount >= spawnDistance)
				{
					SpawnPointScript sps = this.GetComponentInChildren<SpawnPointScript>();
					if (SingletonMonoBehaviour<GameManager>.Instance.playMode == GameManager.PlayMode.PlayModeGame)
					{
						sps.SpawnLineOfCube();
					}
					else
					{
						sps.TitleSpawnLineOfCube();
					}
					
					isRandomSpawn = false;
				}
			}
			else
			{
				isRandomSpawn = true;
				distanceCount = 0;

				int userScore = SingletonMonoBehaviour<GameManager>.Instance._score;
				SpawnDistance sd = new SpawnDistance();
				// Tiers are read as ascending by score. The loop walks down to the first tier
				// whose score is at or below the user's score. Example: with tiers at 0, 100 and
				// 300, a score of 150 picks the 100 tier.
				if (userScore < spawnDistanceData[spawnDistanceData.Count - 1].score)
				{
					for (int i = spawnDistanceData.Count - 1; i >= 0; --i )
					{
						sd = spawnDistanceData[i];
						if (userScore >= sd.score)
						{
			                break;
		                }
	                }
                }
				else
				{
					 sd = spawnDistanceData[spawnDistanceData.Count - 1];
                }
				float min = sd.min;
				float max = sd.max;

				spawnDistance = Random.Range(min, max ); 
			}
		}
		else
		{
			distanceCount += scrollSpeed * Time.deltaTime;
			// In the tutorial, lines spawn after a fixed 10 units of scroll.
			if (distanceCount >= 10f)
			{
				distanceCount = 0;
				SpawnPointScript sps = this.GetComponentInChildren<SpawnPointScript>();
				sps.TutorialSpawnLineOfCube();
			}
		}
	}

	void UpdateSpeed ()
	{
		// While a ramp coroutine is running, no second one starts.
		if (isSpeedUp) {
			return;
		}

		if (SingletonMonoBehaviour<GameManager>.Instance._score < speedBalance[speedBalance.Count - 1].score)
		{
			for (int i = speedBalance.Count - 1; i >= 0; --i)
			{
				SpeedBalance sb = speedBalance[i];
				if (SingletonMonoBehaviour<GameManager>.Instance._score >= sb.score)
				{
					// Speed is only ever raised here, never lowered.
					if (scrollSpeed < sb.speed)
					{
						nextScrollSpeed = sb.speed;
						nextScrollSpeedDuration = sb.duration;
						isSpeedUp = true;
						StartCoroutine (InscreasingSpeed ());
          }
          break;
				}
			}
		}
		else
		{
			// At or past the top tier the speed ramps to the top tier speed, as below it.
			nextScrollSpeed = speedBalance[speedBalance.Count - 1].speed;
			nextScrollSpeedDuration = speedBalance[speedBalance.Count - 1].duration;
			if (scrollSpeed < nextScrollSpeed)
			{
				isSpeedUp = true;
				StartCoroutine (InscreasingSpeed ());
			}
		}
	}

	IEnumerator InscreasingSpeed()
	{
		float t = 0f;
		float startSpeed = scrollSpeed;
		// Linear ramp: from 5 to 8 over 2 seconds, t = 1 gives 5 + 3 * 0.5 = 6.5.
		float speed = nextScrollSpeed - scrollSpeed;

		while (scrollSpeed < nextScrollSpeed)
		{
			t += Time.deltaTime;
			if (t >= nextScrollSpeedDuration)
			{
				scrollSpeed = nextScrollSpeed;
				isSpeedUp = false;

				yield break;
			}

			float currentRatio = t / nextScrollSpeedDuration;
			scrollSpeed = startSpeed + speed * currentRatio;

			yield return null;
		}

		yield return null;
	}

	IEnumerator DecreasingSpeedToZero(float duration)
	{
		float d = duration;
		float t = 0;
		float ratio = 0f;
		float startSpeed = scrollSpeed;

		while (scrollSpeed > 0f) {

			t += Time.deltaTime;
			ratio = t / d;

			// Speed drops by 75% at t = duration and keeps falling to 0 at 4/3 of it. Example: a
			// start of 8 over 2 seconds gives 2 at 2 seconds and 0 at about 2.67 seconds.
			scrollSpeed = startSpeed - startSpeed * ratio * 0.75f ;
			if (scrollSpeed < 0f)
			{
				scrollSpeed = 0f;
				yield break;
			}
			yield return null;
		}

		yield break;
	}

	IEnumerator WaitToStopMoveBackground(float duration)
	{
		bool canContinue = false;
        // Clears the continue flag that DynamicBack.Init checks.
        PlayerPrefs.SetInt("CONTINUE_GAME", 0);
        ///이어하기 창이 떠야 할 경우 실행 
		if (SingletonMonoBehaviour<GameManager>.Instance.playMode == GameManager.PlayMode.PlayModeGame
		 && SingletonMonoBehaviour<GameManager>.Instance._alreadyContinue == false
		 && SingletonMonoBehaviour<AdManager>.Instance.CanShowRewardVideo())
		{
            // A continue is offered only in game mode, once per run, and when a reward video can
            // show. In that case End is not called here.
            yield return new WaitForSeconds(0.25f);
            SingletonMonoBehaviour<GameManager>.Instance.ShowContinue();
			canContinue = true;
        }
        /// 이어하기 창이 뜨지 않았을 경우 비즈니스 로직 수행
        if (!canContinue && SingletonMonoBehaviour<GameManager>.Instance.playMode == GameManager.PlayMode.PlayModeGame)
		{
			yield return new WaitForSeconds(duration);
			SingletonMonoBehaviour<GameManager>.Instance.End(false);
        }
        
        // Set on every path, so cubes stop moving.
        Instance.isOver = true;
		UIBackScript uibs = BackgroundScript.Instance.GetComponent<UIBackScript>();
		uibs.StopUIBack ();

		yield break;
	}

	IEnumerator CameraShake()
	{
		float t = 0f;
		while(t <= 0.5f)
		{
			// The shake waits while time is frozen, so its 0.5 seconds count only unpaused time.
			while (Time.timeScale == 0)
			{
				yield return null;
			}
			
			t += Time.deltaTime;
			
			Camera.main.transform.localPosition = camLocalPos + Random.insideUnitSphere * 0.1f;
			yield return null;
		}

		Camera.main.transform.localPosition = camLocalPos;
		yield break;
	}

	public void ScrollDelayEndAnimation()
	{
		if (!isDelayOver) {
			SingletonMonoBehaviour<BGMManager>.Instance.StopBGM();
			isDelayOver = true;
			
			StartCoroutine (DecreasingSpeedToZero(maxDieCountDown));
			StartCoroutine (WaitToStopMoveBackground(maxDieCountDown));
		}
		
	}

	public void ShakingCamera()
	{
		StartCoroutine (CameraShake ());
	}

    public bool PauseCheck(Vector2 touchPoint)
    {
        // Screen coordinates start at the bottom left, so this 88 by 88 box sits 16 pixels from
        // the left and top edges.
        return new Rect { x = 16, y = Screen.height - 104, width = 88, height = 88 }.Contains(new Vector3(touchPoint.x, touchPoint.y));
    }
}
