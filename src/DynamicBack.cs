/*
 * Animates one background piece: a parent with a TweenPosition, and a child whose UISprite has
 * position, alpha, scale and color tweens. Init caches these and picks colors from
 * BackgroundScript by the current color index, or by the saved index when continuing a game. It
 * then mirrors and offsets the child's path for the chosen side, restarts every tween in the
 * hierarchy with the delay, and jumps them all to one shared factor. Update layers the sprite by
 * progress and pauses or resumes tweens with the play state. OnTweenFinished destroys the object.
 */
using UnityEngine;

public class DynamicBack : MonoBehaviour {

	const float ANIMATION_TIME = 5f;

	// variables for animation
	GameObject _childObject;
	UISprite _sprite;

	[HideInInspector] public bool _isLeft;
	[HideInInspector] public float _delay;

	// tween objects
	TweenPosition _tweenPosition;
	TweenAlpha _tweenAlpha;
	TweenScale _tweenScale;
	TweenColor _tweenColor;

	public UISprite Sprite
	{
		get { return _sprite;  }
	}

   public void Init(float factor, bool isLeft, float delay, bool isContinue = false)
   {
        _isLeft = isLeft;
        _delay = delay;

        transform.localScale = new Vector3(1f, 1f, 1f);

        _childObject = transform.GetChild(0).gameObject;
        _sprite = _childObject.GetComponent<UISprite>();

        _sprite.MakePixelPerfect();
		// The integer Random.Range gives 100 to 119, but Update overwrites depth every frame with
		// a progress-based value.
		_sprite.depth = Random.Range(100, 120);

		_tweenPosition = GetComponent<TweenPosition>();
        _tweenAlpha = _childObject.GetComponent<TweenAlpha>();
		_tweenScale = _childObject.GetComponent<TweenScale>();
		_tweenColor = _childObject.GetComponent<TweenColor>();

		int colorIndex = BackgroundScript.Instance.currentColorIndex;
      
        ///이어하기에서 첫 호출일 경우 저장된 이전정보 로딩 
        if (isContinue && PlayerPrefs.GetInt("CONTINUE_GAME", 0) == 1 && SingletonMonoBehaviour<SceneNavigator>.Instance.CurrentSceneName == "Game")
        {
            colorIndex = PlayerPrefs.GetInt("CURRENT_COLOR_INDEX", 0);
        }
        _tweenColor.from = BackgroundScript.Instance.mStartColors[colorIndex];
		_tweenColor.to = BackgroundScript.Instance.mEndColors[colorIndex];
        // SetDelay below sets every tween's duration in the hierarchy to ANIMATION_TIME, including
        // this one.
        _tweenColor.duration = _tweenScale.duration;
        _tweenColor.animationCurve = _tweenScale.animationCurve;

        _sprite.alpha -= _tweenAlpha.from;
		_childObject.transform.localScale = _tweenScale.from;
		_sprite.color = _tweenColor.from;
		
        SetTweenPosition(_childObject, isLeft);
        SetDelay(gameObject, delay);
		
        // Setting tweenFactor after the tweens restart lets a piece begin partway through its
        // animation, where factor 0 is the start and 1 is the end.
        _childObject.GetComponent<TweenPosition>().tweenFactor = factor;
        _tweenPosition.tweenFactor = factor;
        _tweenAlpha.tweenFactor = factor;
        _tweenScale.tweenFactor = factor;
        _tweenColor.tweenFactor = factor;
	}

	public void ChangeTweenColorInMiddle()
	{
        int colorIndex = BackgroundScript.Instance.currentColorIndex;
        _tweenColor.animationCurve = _tweenAlpha.animationCurve;
        // Shrinks the duration to the remaining share, stretched by 1.2: duration 5 at factor 0.4
        // gives 5 * 0.6 * 1.2 = 3.6 seconds.
        _tweenColor.duration = _tweenColor.duration * (1 - _tweenColor.tweenFactor) * 1.2f;
        // Starting from the sprite's current color avoids a visible jump when the target color
        // changes.
        _tweenColor.from = _sprite.color;
		_tweenColor.to = BackgroundScript.Instance.mEndColors[colorIndex];
		_tweenColor.ResetToBeginning();
	}

	public void OnTweenFinished()
	{
		Destroy(gameObject);
	}

	void SetTweenPosition(GameObject target, bool isLeft)
	{
		TweenPosition tweenPosition = target.GetComponent<TweenPosition>();
		// yOffset falls between -170 and -161, because the integer upper bound is exclusive.
		int yOffset = -170 + Random.Range(0, 10);
        Vector3 from = tweenPosition.from;
		
        if (!isLeft)
		{
			// On the right side the start point is mirrored across x = 0.
			from.x *= -1;
		}

		// offset
		from.y = from.y + yOffset;
		// The delta comes from the unmirrored endpoints, so the right side travels by the negated
		// delta.
		Vector3 diff = tweenPosition.to - tweenPosition.from;
		
        Vector3 to = from;
		if (isLeft)
		{
			to = to + diff;
		}
		else
		{
			to = to - diff;
		}
       
        // This adds a random horizontal drift of 40 to 99 units in either direction.
        to.x = to.x + (Random.Range(40, 100) * (Random.Range(0, 2) == 0 ? -1 : 1));
		// yOffset is negative, so the end is raised: -170 adds 680.
		to.y = to.y - yOffset * 4;

		target.transform.localPosition = from;
		tweenPosition.from = from;
		tweenPosition.to = to;
	}

	/// <summary>
	/// Recurses through all children, so every UITweener below target restarts with the same delay
	/// and duration.
	/// </summary>
	void SetDelay(GameObject target, float delay)
	{
		UITweener[] tweenArray = target.GetComponents<UITweener>();
		foreach(UITweener tween in tweenArray)
		{
			tween.delay = delay;
			tween.duration = ANIMATION_TIME;
			tween.ResetToBeginning();
			tween.PlayForward();
		}

		foreach(Transform child in target.transform)
		{
			SetDelay(child.gameObject, delay);
		}
	}

	void Update()
	{
		// Since tweenFactor runs from 0 to 1, depth runs from 0 to 1000, and pieces further along
		// draw on top.
		_sprite.depth = (int)(_tweenPosition.tweenFactor * 1000);

		// Tweens only follow play state outside the title screen.
		if (SingletonMonoBehaviour<GameManager>.Instance.playMode != GameManager.PlayMode.PlayModeTitle) {
			if (SingletonMonoBehaviour<GameManager>.Instance.IsPlayingGame == true) {
				StartTween ();
			} else {
				StopTween ();
			}
		}
	}
	
	public void UpdateUISprite(int spriteTypeNo)
	{
		_sprite.spriteName = $"main_back_{spriteTypeNo}_fore";
		_sprite.MakePixelPerfect();
	}

	public void StopTween()
	{
		UITweener[] myTweener = gameObject.GetComponents<UITweener>();
		foreach(UITweener item in myTweener)
		{
			item.enabled = false;
		}

		UITweener[] childTweener =  _childObject.GetComponents<UITweener>();
		foreach(UITweener item in childTweener)
		{
			item.enabled = false;
		}
	}

	public void StartTween()
	{
		UITweener[] myTweener = gameObject.GetComponents<UITweener>();
		foreach(UITweener item in myTweener)
		{
			item.enabled = true;
		}

		UITweener[] childTweener =  _childObject.GetComponents<UITweener>();
		foreach(UITweener item in childTweener)
		{
			item.enabled = true;
		}
	}
}
