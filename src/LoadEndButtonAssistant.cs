/*
 * Loads the Game scene through SceneNavigator when clicked, after the base class plays the button
 * sound.
 */
using UnityEngine;

public class LoadEndButtonAssistant : ButtonAssistant
{
    private bool _isInteractable = true;

    protected override void OnClickButton()
    {
        SingletonMonoBehaviour<SceneNavigator>.Instance.MoveScene("Game");
    }
}
