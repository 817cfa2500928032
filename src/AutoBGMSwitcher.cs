using UnityEngine;

/// <summary>
/// シーンが読み込まれるたびに、そのシーンのBGMを再生する（BGMManagerがAddComponentする）
/// </summary>
public class AutoBGMSwitcher : MonoBehaviour
{
    private void Awake()
    {
        SingletonMonoBehaviour<SceneNavigator>.Instance.OnLoadedScene += OnLoadedScene;
    }

    private void OnLoadedScene(int sceneNo)
    {
        switch (sceneNo)
        {
            case SceneNo.TITLE:
            case SceneNo.BALL:
                SingletonMonoBehaviour<BGMManager>.Instance.PlayBGM("BGM_Title");
                break;
            case SceneNo.GAME:
            case SceneNo.TUTORIAL:
                SingletonMonoBehaviour<BGMManager>.Instance.PlayBGM("BGM_Game");
                break;
            case SceneNo.RESULT:
                SingletonMonoBehaviour<BGMManager>.Instance.PlayBGM("BGM_Result");
                break;
        }
    }
}
