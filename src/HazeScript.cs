/*
 * Tints its UISprite with BackgroundScript's first haze color at start, then follows each color
 * sent through OnHazeChangeColor.
 */
using DG.Tweening;
using UnityEngine;

public class HazeScript : MonoBehaviour
{
    private UISprite sprite;

    private void Start()
    {
        sprite = GetComponent<UISprite>();
        sprite.color = BackgroundScript.Instance.hazeColors[0];

        BackgroundScript.Instance.OnHazeChangeColor += OnChangeColor;
    }

    private void OnChangeColor(Color color)
    {
        sprite.color = color;
    }
}
