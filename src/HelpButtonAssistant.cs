/// <summary>
/// It holds no state, and every click opens the Tutorial scene.
/// </summary>
public class HelpButtonAssistant : ButtonAssistant {


	/// <summary>
	/// クリック時に呼ばれる処理
	/// </summary>
	protected override void OnClickButton() {

        // チュートリアルシーンへ移動
        SingletonMonoBehaviour<SceneNavigator>.Instance.MoveScene("Tutorial");
    }
}
