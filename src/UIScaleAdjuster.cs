/*
 * Scales this RectTransform evenly based on how the screen compares with a base aspect ratio,
 * 640×960 or 640×1136 for iPhone5. On iPad, a fixed _iPadScale is used instead.
 */
using UnityEngine;

public class UIScaleAdjuster : UIAdjuster
{
    private RectTransform _rectTransform = null;
    [SerializeField]
    private AspectRateType _baseAspectRateType;
    [SerializeField]
    private float _scalingValue = 0;
    [SerializeField]
    private float _iPadScale = 1.0f;

    protected override void AdjustUI()
    {
        base.AdjustUI();
        // The RectTransform is looked up on the first call and reused after that.
        if (_rectTransform == null) 
        {
            _rectTransform = GetComponent<RectTransform>();
        }
        
        Vector2 baseAspectRate = SCREEN_SIZE_640_960;
        if (this._baseAspectRateType == AspectRateType.iPhone5)
        {
            baseAspectRate = SCREEN_SIZE_640_1136;
        }

        // Rates of 1 or more clamp to an offset of 0, so the UI never shrinks. A rate of 0.8 gives
        // an offset of 0.25, and with _scalingValue 0.4 the scale becomes 1.1.
        float scaleOffset = 1 / GetScreenSizeRate(baseAspectRate, false) - 1f;
        scaleOffset = Mathf.Max(scaleOffset, 0);
        float currentScale = (1f + this._scalingValue * scaleOffset);

        if (UIAdjuster.IsIpad())
        {
            currentScale = _iPadScale;
        }

        this._rectTransform.localScale = new Vector3(currentScale, currentScale, currentScale);
    }
}
