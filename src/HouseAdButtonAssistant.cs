/*
 * Opens the common web page through CommonNativeManager and shows a "new" badge. At Start, the
 * badge is shown only if at least 10 whole days have passed since the last press. Clicking hides
 * the badge and stores the current time.
 */
using UnityEngine;

/// <summary>
/// もっと遊ぶ で作られた新規ゲーム一覧ボタンの制御クラス
/// </summary>
public class HouseAdButtonAssistant : ButtonAssistant
{
    private const int INTERVAL_MOREAPPS_LASTVIEW = 10;

    [SerializeField]
    private GameObject _newBadge;

    private void Start()
    {
        System.DateTime nowDateTime = System.DateTime.Now;
        System.DateTime lastViewDateTime = UserData.TimeOfPushedHouseAdButton;

        // Days counts whole days and drops the rest, so 9 days and 23 hours still hides the badge.
        if (nowDateTime.Subtract(lastViewDateTime).Days < INTERVAL_MOREAPPS_LASTVIEW)
        {
            _newBadge.SetActive(false);
        }
        else
        {
            _newBadge.SetActive(true);
        }
    }

    /// <summary>
    /// ボタンクリック時に行う処理を記述する
    /// </summary>
    protected override void OnClickButton()
    {
        _newBadge.SetActive(false);
        UserData.TimeOfPushedHouseAdButton = System.DateTime.Now;
        SingletonMonoBehaviour<CommonNativeManager>.Instance.ShowCommonWeb();
    }
}
