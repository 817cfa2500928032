/*
 * Drives one of two balls that slides sideways between a rest point A and a point B further out.
 * The ball moves out while its touch or key is held and moves back when released. Start picks the
 * ball's look from the saved "BALL_SELECTED" preference and records A and B in the parent's local
 * space. During play, Update reads input and then steps the movement, with moveTime as the
 * progress that MoveForward and MoveBackward advance or rewind. On hitting an object named "Cube",
 * every PlayerScript under the same parent plays its death effect.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour {

	/// <summary>
	/// The values -1 and 1 are used as sign multipliers: they set which way B lies from A along the
	/// parent's right axis, and the sign of the x offset while moving.
	/// </summary>
	public enum PlayerType {
		PlayerTypeLeft = -1,
		PlayerTypeRight = 1,
	}

	/// <summary>
	/// Forward ends in StandB and Backward ends in StandA; only Forward and Backward move the ball
	/// each frame.
	/// </summary>
	public enum PlayerState
	{
		PlayerStateStandA,
		PlayerStateForward,
		PlayerStateStandB,
		PlayerStateBackward,
	}

	public PlayerType type;
	public float moveDistance; // Distance between A and B
	public float moveDuration; // Time per AB

	public PlayerState state;

	public Vector3 positionA;
	public Vector3 positionB;
	/// <summary>
	/// Progress in seconds, kept within 0 to moveDuration, so a release midway sends the ball back
	/// from where it is rather than from B.
	/// </summary>
	public float moveTime;
	public bool isDead;

	Rigidbody _rigid;
	MeshRenderer _renderer;

	/// <summary>
	/// The fingerId of the touch that started the forward move; only an Ended touch with this id
	/// sends the ball back.
	/// </summary>
	int _touchId;
	[SerializeField] MeshRenderer _rendererFirst;
	[SerializeField] MeshRenderer _rendererSecond;
	[SerializeField] ParticleSystem _particle;
	[SerializeField] Material[] _material;
	[SerializeField] Material[] _materialComplex;
	[SerializeField] Mesh[] _mesh;
	[SerializeField] GameObject extraShader;

	public delegate void PlayerDie(PlayerScript script);
	/// <summary>
	/// Raised from OnCollisionEnter only in scenes whose name contains "Tutorial".
	/// </summary>
	public static event PlayerDie OnPlayerDie;

	void Start () {
		_rigid = GetComponent<Rigidbody>();
		_renderer = GetComponent<MeshRenderer>();
		// MainModule is a struct, but its property setters write through to the particle system,
		// so setting startColor on this local copy still takes effect.
		ParticleSystem.MainModule settings = _particle.main;

		// Returns 1 when nothing has been saved, which keeps the prefab's own look.
		var ballSelected = PlayerPrefs.GetInt("BALL_SELECTED", 1);

		// These ids only recolor the first renderer: id 6 uses _material[3], and ids 2 and 3 use
		// _material[id - 1], so id 3 takes _material[2].
		if(ballSelected == 2 || ballSelected == 3 || ballSelected ==6)
		{
			
			if(ballSelected == 6)
			{
				_rendererFirst.material = _material[3];
				settings.startColor = _material[3].color;
			}
			else
			{
				_rendererFirst.material = _material[ballSelected - 1];
				settings.startColor = _material[ballSelected - 1].color;
			}
		}
		else
		{
			// Every other id except 1 clears the first renderer and gives the second renderer its
			// own mesh and a pair of materials.
			if(ballSelected != 1) // ignore first item
			{
				_rendererFirst.materials = new Material[0];
				switch (ballSelected)
				{
					case 4:
						_rendererSecond.GetComponent<MeshFilter>().mesh = _mesh[0];
						_rendererSecond.materials = new Material[2]; // 2 materials instructions
						// Renderer.materials hands back a copy, so the slots are filled on that
						// copy and the whole array is assigned back; writing into the returned
						// array alone would not change the renderer.
						var materialsBall4 = _rendererSecond.materials;
						materialsBall4[0] = _materialComplex[0]; // 1st
						materialsBall4[1] = _materialComplex[1]; // 2nd
						_rendererSecond.materials = materialsBall4; // Apply
						settings.startColor = new Color(0,0.36862746f,0.827451f, 1);
						break;
					case 5:
						_rendererSecond.GetComponent<MeshFilter>().mesh = _mesh[1];
						_rendererSecond.materials = new Material[2]; // 2 materials instructions
						var materialsBall5 = _rendererSecond.materials;
						materialsBall5[0] = _materialComplex[2]; // 1st
						materialsBall5[1] = _materialComplex[3]; // 2nd
						_rendererSecond.materials = materialsBall5; // Apply
						settings.startColor = new Color(0.92941177F, 0.16470589F, 0.16470589F, 1);
						break;
					case 7:
						_rendererSecond.GetComponent<MeshFilter>().mesh = _mesh[2];
						_rendererSecond.materials = new Material[2]; // 2 materials instructions
						var materialsBall7 = _rendererSecond.materials;
						materialsBall7[0] = _materialComplex[4]; // 1st
						materialsBall7[1] = _materialComplex[5]; // 2nd
						_rendererSecond.materials = materialsBall7; // Apply
						// The rotation is mirrored by side: -90 degrees for the left ball and 90
						// for the right.
						if(type == PlayerType.PlayerTypeLeft) {_rendererSecond.gameObject.transform.eulerAngles = new Vector3(0,0,-90f);}
						else {_rendererSecond.gameObject.transform.eulerAngles = new Vector3(0,0,90f);}
						settings.startColor = new Color(0.16862746F, 0.6117647F, 0.9843137F, 1);
						extraShader.SetActive(true);
						break;
					case 8:
						_rendererSecond.materials = new Material[2]; // 2 materials instructions
						var materialsBall8 = _rendererSecond.materials;
						materialsBall8[0] = _materialComplex[6]; // 1st
						materialsBall8[1] = _materialComplex[7]; // 2nd
						_rendererSecond.materials = materialsBall8; // Apply
						_rendererSecond.GetComponent<MeshFilter>().mesh = _mesh[3];
						settings.startColor = new Color(0.4509804F, 1, 0.8627451F, 1);
						break;
					default:
						// Reached by id 0 or any id above 8; the material setter fills only the
						// first of the two slots.
						_rendererSecond.materials = new Material[2]; // 2 materials instructions
						_rendererSecond.material = _materialComplex[8]; // 1st
						_rendererSecond.GetComponent<MeshFilter>().mesh = _mesh[4];
						settings.startColor = new Color(0.8980392F, 0.8980392F, 0.8980392F, 1);
						if(type == PlayerType.PlayerTypeLeft) {_rendererSecond.gameObject.transform.eulerAngles = new Vector3(0,0,-50f);}
						else {_rendererSecond.gameObject.transform.eulerAngles = new Vector3(0,0,50f);}
						break; 
				}	
			}
		}

		positionA = transform.localPosition;

		var parent = transform.parent;
		// B is moveDistance along the parent's right axis in world space, negated for the left
		// ball, then converted into the parent's local space like A; with moveDistance 2, the left
		// ball's B lies 2 units toward the parent's left.
		positionB = parent.InverseTransformPoint(transform.position + 
			(parent.right.normalized * moveDistance * (int)type));
	}
	
	void Update () {
		// A dead ball stays frozen, and a timeScale of 0 is treated as paused.
		if (isDead || Time.timeScale == 0)
		{
			return;
		}

		if (GameManager.Instance.playMode == GameManager.PlayMode.PlayModeGame)
		{
			if (GameManager.Instance.IsPlayingGame)
			{
				// The body is kept awake every frame of play so the physics engine keeps
				// simulating it while the ball rests.
				if (_rigid.IsSleeping())
				{
					_rigid.WakeUp();
				}

				UpdateInput();
			}
		}
		else if (GameManager.Instance.playMode == GameManager.PlayMode.PlayModeTutorial)
		{
			// UpdateInput returns at once in tutorial mode, so this branch only wakes the body; in
			// the tutorial, TutorialManager's coroutine moves the balls.
			if (GameManager.Instance.IsPlayingGame && GameManager.Instance._score >= 3)
			{
				if (_rigid.IsSleeping())
				{
					_rigid.WakeUp();
				}

				UpdateInput();
			}
		}
	}

	void UpdateInput()
	{
		if (GameManager.Instance.playMode == GameManager.PlayMode.PlayModeTutorial) { return; }

		if (Input.touchCount > 0)
		{
			// Touches are ignored while the UI hover is on "ButtonPause", and each touch is
			// skipped when PauseCheck reports it as a pause tap.
			if (UICamera.hoveredObject == null || (UICamera.hoveredObject != null && UICamera.hoveredObject.name != "ButtonPause"))
			{
				foreach (Touch touch in Input.touches)
				{
					if (GamePlayScript.Instance.PauseCheck(touch.position) == true) { continue; }

					CheckTouchPhase(touch);
				}
			}
		}


		// test only
		if(Input.GetKeyDown(KeyCode.A) && type == PlayerType.PlayerTypeLeft)
		{
			state = PlayerScript.PlayerState.PlayerStateForward;
			SEManager.Instance.PlaySE("SE_Move");
		}
		else if(Input.GetKeyDown(KeyCode.D) && type == PlayerType.PlayerTypeRight)
		{
			state = PlayerScript.PlayerState.PlayerStateForward;
			SEManager.Instance.PlaySE("SE_Move");
		}

		// Releasing the key sends the ball back, mirroring the touch release.
		if(Input.GetKeyUp(KeyCode.A) && type == PlayerType.PlayerTypeLeft)
		{
			state = PlayerScript.PlayerState.PlayerStateBackward;
			SEManager.Instance.PlaySE("SE_Move");
		}
		else if(Input.GetKeyUp(KeyCode.D) && type == PlayerType.PlayerTypeRight)
		{
			state = PlayerScript.PlayerState.PlayerStateBackward;
			SEManager.Instance.PlaySE("SE_Move");
		}

		// Both are called every frame, but at most one acts, because each checks for its own
		// state.
		MoveForward();
		MoveBackward();
	}

	void CheckTouchPhase(Touch touch)
	{
		// A new touch is claimed only on this ball's half of the screen; at width 1080, x < 540
		// goes left and x > 540 goes right, while exactly 540 goes to neither.
		if (touch.phase == TouchPhase.Began)
		{
			// Left Player : Press screen on left
			if (type == PlayerType.PlayerTypeLeft)
			{
				// if press screen on left, then execute
				if (touch.position.x < Screen.width * 0.5f) 
				{
					TouchBegan(touch);
				}
			}
			// Right Player : Press screen on right
			if (type == PlayerType.PlayerTypeRight)
			{
				// if press screen on right, then execute
				if (touch.position.x > Screen.width * 0.5f) 
				{
					TouchBegan(touch);
				}
			}
		}
		else if (touch.phase == TouchPhase.Ended) 
		{
			if (touch.fingerId == _touchId) 
			{
				TouchEnded(touch);
			}
		}
	}

	void TouchBegan(Touch touch)
	{
		// A later touch on the same half replaces the id, so only the newest finger's release
		// sends the ball back.
		_touchId = touch.fingerId;
		state = PlayerScript.PlayerState.PlayerStateForward;

		SEManager.Instance.PlaySE("SE_Move");
	}

	void TouchEnded(Touch touch)
	{
		state = PlayerScript.PlayerState.PlayerStateBackward;

		SEManager.Instance.PlaySE("SE_Move");
	}

	public void MoveForward()
	{
		// NOW WE ARE MOVING
		if (state == PlayerScript.PlayerState.PlayerStateForward)
		{
			// With moveDuration 0.2 and a deltaTime of 0.05, the fourth frame reaches 0.2 and
			// snaps the ball to B.
			moveTime += Time.deltaTime;
			if (moveTime >= moveDuration)
			{
				state = PlayerScript.PlayerState.PlayerStateStandB;
				// The clamp makes a reverse start from exactly the full duration, with no
				// overshoot.
				moveTime = moveDuration;
				transform.localPosition = positionB;
			}
			else
			{
				CalculateMoveBetweenAB();
			}
		}
	}

	public void MoveBackward()
	{
		// WE DONT STAND ON A. OK WE MOVE
		if (state == PlayerScript.PlayerState.PlayerStateBackward)
		{
			moveTime -= Time.deltaTime;
			// This mirrors MoveForward: at 0 or below, the ball snaps to A and the state becomes
			// StandA.
			if (moveTime <= 0)
			{
				state = PlayerScript.PlayerState.PlayerStateStandA;
				moveTime = 0;
				transform.localPosition = positionA;
			}
			else
			{
				CalculateMoveBetweenAB();
			}
		}
	}

	void CalculateMoveBetweenAB()
	{
		// Only the x distance between A and B is used, with y and z taken from A; for example,
		// with A.x 0, B.x -2, the left ball and moveTime 0.1 of 0.2, x = 0 + 2 * 0.5 * -1 = -1.
		var posX = positionA.x + 
			(Mathf.Abs(positionB.x - positionA.x) * (moveTime / moveDuration) * (int)type);
		transform.localPosition = new Vector3(posX, positionA.y, positionA.z);
	}

	void OnCollisionEnter(Collision col)
	{
		// The isDead check stops a second crash from replaying the effects.
		if (!isDead && col.gameObject.name == "Cube")
		{
			SEManager.Instance.PlaySE("SE_Crash_2");

			// This includes this ball, so both balls under the same parent die together.
			PlayerScript[] scripts = transform.parent.GetComponentsInChildren<PlayerScript>();
			foreach (PlayerScript script in scripts)
			{
				script.PlayerDieAnimation();
			}

			GamePlayScript.Instance.ScrollDelayEndAnimation();
			GamePlayScript.Instance.ShakingCamera();

			if (Application.loadedLevelName.Contains("Tutorial")) {
				OnPlayerDie(this);
			}
		}
	}

	public void PlayerDieAnimation()
	{
		// Setting isDead stops Update from moving this ball any further.
		isDead = true;

		extraShader.SetActive(false);

		// This relies on child order: child 0 holds the burst particle system, and children 1 and
		// 2 are hidden.
		var particle = transform.GetChild(0).GetComponent<ParticleSystem>();
		particle.Play();

		_renderer.enabled = false;

		transform.GetChild(1).gameObject.SetActive(false);
		transform.GetChild(2).gameObject.SetActive(false);
	}
}
