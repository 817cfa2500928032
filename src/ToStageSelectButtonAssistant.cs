/*
 * Sets the time scale back to 1 so a paused game does not stay frozen, then loads the Ball scene.
 */
using UnityEngine;

public class ToStageSelectButtonAssistant : ButtonAssistant
{
    /// <summary>
    /// クリック時処理
    /// </summary>
    protected override void OnClickButton()
    {
        Time.timeScale = 1f;
        SingletonMonoBehaviour<SceneNavigator>.Instance.MoveScene("Ball");
    }
}
