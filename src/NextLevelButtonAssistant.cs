/*
 * Adds one to the cached stage number and loads the Game scene to play that stage.
 */
using UnityEngine;
using UnityEngine.UI;

public class NextLevelButtonAssistant : ButtonAssistant
{
    protected override void OnClickButton()
    {
        CacheData.Entity.StageNo++;
        SingletonMonoBehaviour<SceneNavigator>.Instance.MoveScene("Game");
    }
}
