/// <summary>
/// When clicked, if the result screen asks for an interstitial, sets timeScale to 0, tells
/// MainManager to show an ad on retry and shows a splash ad; in either case it then loads the Game
/// scene.
/// </summary>
public class RetryButtonAssistant : ButtonAssistant {


	/// <summary>
	/// クリック時に呼ばれる処理
	/// </summary>
	protected override void OnClickButton() {

        bool isShowInterstial = SingletonMonoBehaviour<ResultController>.Instance.ShowInterstial;
        if(isShowInterstial) {
            UnityEngine.Time.timeScale = 0;
            SingletonMonoBehaviour<MainManager>.Instance.showAdWhenRetry = true;
            SingletonMonoBehaviour<AdManager>.Instance.ShowSplashAd();
        }
        // ゲームシーンへ移動
        SingletonMonoBehaviour<SceneNavigator>.Instance.MoveScene("Game");
    }
}
