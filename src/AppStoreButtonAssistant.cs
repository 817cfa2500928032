using UnityEngine;

/// <summary>
/// AppStoreRating ボタン制御クラス
/// </summary>
public class AppStoreButtonAssistant : ButtonAssistant
{
    [SerializeField]
    private ShareLocation _location;


    /// <summary>
    /// クリック時処理
    /// </summary>
    protected override void OnClickButton()
    {
        // The base class has already played the click sound by the time this runs.
        SingletonMonoBehaviour<CommonNativeManager>.Instance.ShowReviewPage();
    }
}
