/*
 * Pulses a tutorial finger sprite between scale 0.8 and 1.0, switching between shrinking and
 * growing every 0.4 seconds. It keeps the sign of x scale, so a mirrored finger stays mirrored.
 * Start hides the sprite and disables the component. start shows it with pulsing,
 * startWithoutScale shows it at unit scale without pulsing, and stop hides it again. Pulsing halts
 * while TutorialManager reports a pause.
 */
using UnityEngine;

public class FingerBlinkScript : MonoBehaviour {

    [HideInInspector] public UISprite sprite;
    [HideInInspector] public Transform rectTransform;

    bool isStart;
	float t; // time count
    bool isScaleUp;
	float duration;
	float minScale;
	float maxScale;

	bool _shouldUpdateScale = true;
	
	void Start () {

        sprite = GetComponent<UISprite>();
        rectTransform = transform;

		sprite.alpha = 0f;
		this.enabled = false;
		t = 0;
		isStart = false;
		isScaleUp = false;
        duration = 0.4f;
		minScale = 0.8f;
		maxScale = 1f;
	}
	
	void Update () {

		if (!_shouldUpdateScale)
		{
			return;
		}
		
		if (TutorialManager.Instance.isPause == false)
		{
			// Advances by real frame time, so the pulse runs while time is frozen.
			t += Time.unscaledDeltaTime;
			if (t < duration)
			{
				float diff = maxScale - minScale;
				float ratio = t / duration;

				// This is only the sign of the current x scale, +1 or -1.
				float xLocalScale = this.sprite.transform.localScale.x / Mathf.Abs(this.sprite.transform.localScale.x);
				
				if (isScaleUp)
				{
					float scale = minScale + (diff*ratio);
					float xScale = scale * xLocalScale;
					float yScale = scale;
					rectTransform.SetLocalScale(xScale, yScale, 1f);
				}
				else
				{
					// Example: t 0.2 of 0.4 gives ratio 0.5, so the scale is 1 - 0.2 * 0.5 = 0.9.
					float scale = maxScale - (diff * ratio);
					float xScale = scale * xLocalScale;
					float yScale = scale;
					rectTransform.SetLocalScale(xScale, yScale, 1f);
				}
			}
			else
			{
				// On the frame the direction flips, the scale is left unchanged.
				t = 0;
				isScaleUp = !isScaleUp;
			}
		}
	}

	public void startWithoutScale()
	{
		// The isStart guard makes repeated calls do nothing until stop runs.
		if (!isStart)
		{
			_shouldUpdateScale = false;
			
			sprite.alpha = 1f;
			this.enabled = true;
			t = 0;
			isStart = true;
			isScaleUp = false;
			// Snaps to unit scale while keeping the mirrored x sign.
			rectTransform.SetLocalScale(rectTransform.localScale.x < 0f ? -1 : 1, 1f, 1f);
		}
	}

    public void start()
    {
        if (!isStart)
        {
	        _shouldUpdateScale = true;
	        
	        sprite.alpha = 1f;
            this.enabled = true;
            t = 0;
            isStart = true;
            isScaleUp = false;
            rectTransform.SetLocalScale(rectTransform.localScale.x < 0f ? -1 : 1, 1f, 1f);
        }
    }

    public void stop()
    {
        if (isStart)
        {
            sprite.alpha = 0f;
            this.enabled = false;
            t = 0;
            isStart = false;
            isScaleUp = false;
            rectTransform.SetLocalScale(rectTransform.localScale.x < 0f ? -1 : 1, 1f, 1f);
        }
    }
}
