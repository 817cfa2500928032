/*
 * When clicked, allows a splash ad, then sends a first-time player to Tutorial and records that,
 * or goes to Game for Mini game types. Otherwise no scene is loaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleGameStartButtonAssistant : ButtonAssistant {
    

	/// <summary>
	/// クリック時に呼ばれる処理
	/// </summary>
	protected override void OnClickButton() {

        SingletonMonoBehaviour<AdManager>.Instance.CanShowSplash = true;

        // GetInt returns 0 for a missing key, so a fresh install takes this branch.
        if (PlayerPrefs.GetInt("isFirstRun") == 0)
        {
            // チュートリアルシーンへ移動
            SingletonMonoBehaviour<SceneNavigator>.Instance.MoveScene("Tutorial");
            
            PlayerPrefs.SetInt("isFirstRun", 1);          
        }
        else if (UnityProjectSetting.Entity.GameType == GameType.Mini) {
            // ゲームシーンへ移動
            SingletonMonoBehaviour<SceneNavigator>.Instance.MoveScene("Game");
        }
    }
}
