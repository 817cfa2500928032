using UnityEngine;

/// <summary>
/// 続けるボタン：リワード動画を見終わったら、今のスコアからゲームシーンをやり直す
/// </summary>
public class ContinueButtonAssistant : ButtonAssistant
{
    protected override void OnClickButton()
    {
        SingletonMonoBehaviour<AdManager>.Instance.ShowRewardVideo(() =>
        {
            // EndがCONTINUE_GAMEを見てゲームシーンへ移動する
            PlayerPrefs.SetInt("CONTINUE_GAME", 1);
            SingletonMonoBehaviour<GameManager>.Instance.End(false);
        });
    }
}
