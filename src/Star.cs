/*
 * On Start, picks a random uniform scale between 0.1 and 0.75, a fade delay of 0 to 2.5 seconds
 * and a duration of 1 to 1.25 seconds, then plays the star's TweenAlpha forward.
 */
using System;
using UnityEngine;

public class Star : MonoBehaviour
{

    /// <summary>
    /// アニメーション用のコンポーネント
    /// </summary>
    private TweenAlpha _tween;

    void Start()
    {
        // A TweenAlpha must be on the same GameObject, or the property writes below fail.
        _tween = GetComponent<TweenAlpha>();
        float newScale = UnityEngine.Random.Range(0.1f, 0.75f);
        transform.localScale = new Vector3(newScale, newScale, newScale);
        _tween.delay = UnityEngine.Random.Range(0f, 2.5f);
        _tween.duration = UnityEngine.Random.Range(1.0f, 1.25f);
        _tween.PlayForward();
    }
    void Update () {

    }
}
