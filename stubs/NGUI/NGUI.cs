// Stand-in for the NGUI widgets and tweens: sprites and labels keep what they are set to, a button
// is enabled through its collider, and tweens move their value in unscaled time. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class DoNotObfuscateNGUI : Attribute { }

public static class UICamera
{
    /// <summary>The object last pressed (EngineHost.Click); null after a touch on the field.</summary>
    public static GameObject hoveredObject;
}

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }
}

public class UISprite : UIWidget
{
    public string spriteName = "";
    public void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UIButton : MonoBehaviour
{
    public Color defaultColor = Color.white;
    public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);
    public string normalSprite, hoverSprite, pressedSprite, disabledSprite;

    /// <summary>The state of the button's collider, which is what takes the press.</summary>
    public bool isEnabled
    {
        get { var c = GetComponent<Collider>(); return c != null && c.enabled; }
        set { var c = GetComponent<Collider>(); if (c != null) c.enabled = value; }
    }
}

/// <summary>A method to call by name on a target, as NGUI's inspector sets callbacks.</summary>
[Serializable]
public class EventDelegate
{
    public MonoBehaviour target;
    public string methodName;

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    EventDelegate() { }

    public void Execute()
    {
        if (target) EngineHost.Call(target, methodName);
    }
}

/// <summary>Moves its value from 'from' to 'to' over duration after delay, in unscaled time and
/// along animationCurve; disables itself at the end and calls onFinished.</summary>
public abstract class UITweener : MonoBehaviour
{
    public float delay;
    public float duration = 1f;
    public AnimationCurve animationCurve = new AnimationCurve();
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float _factor;
    int _direction = 1;
    float _delayLeft = -1f;

    public float tweenFactor
    {
        get { return _factor; }
        set { _factor = Mathf.Clamp01(value); }
    }

    public void PlayForward() { Play(1); }
    public void PlayReverse() { Play(-1); }

    void Play(int direction)
    {
        _direction = direction;
        if (!enabled) _delayLeft = -1f;
        enabled = true;
    }

    public void ResetToBeginning()
    {
        _factor = _direction > 0 ? 0f : 1f;
        _delayLeft = -1f;
        Sample(_factor);
    }

    void Update()
    {
        if (_delayLeft < 0f) _delayLeft = delay;
        if (_delayLeft > 0f)
        {
            _delayLeft -= Time.unscaledDeltaTime;
            if (_delayLeft > 0f) return;
            _delayLeft = 0f;
        }
        _factor += _direction * (duration > 0f ? Time.unscaledDeltaTime / duration : 1f);
        if (_factor >= 1f || _factor <= 0f)
        {
            _factor = Mathf.Clamp01(_factor);
            Sample(_factor);
            enabled = false;
            foreach (var callback in onFinished.ToArray()) callback.Execute();
            return;
        }
        Sample(_factor);
    }

    void Sample(float factor) { OnUpdate(animationCurve.Evaluate(factor)); }

    protected abstract void OnUpdate(float value);
}

public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;
    protected override void OnUpdate(float value) { GetComponent<UIWidget>().alpha = from + (to - from) * value; }
}

public class TweenColor : UITweener
{
    public Color from = Color.white, to = Color.white;
    protected override void OnUpdate(float value) { GetComponent<UIWidget>().color = Color.Lerp(from, to, value); }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void OnUpdate(float value) { transform.localScale = Vector3.Lerp(from, to, value); }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float value) { transform.localPosition = Vector3.Lerp(from, to, value); }

    /// <summary>Tweens the object from where it is to pos over duration, from the start.</summary>
    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        var tween = go.GetComponent<TweenPosition>() ?? go.AddComponent<TweenPosition>();
        tween.from = go.transform.localPosition;
        tween.to = pos;
        tween.duration = duration;
        tween.delay = 0f;
        tween.PlayForward();
        tween.ResetToBeginning();
        return tween;
    }
}
