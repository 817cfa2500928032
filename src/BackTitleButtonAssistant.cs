/*
 * Returns to the Title scene when clicked. Taps are accepted only after a short start delay,
 * unless _forceReset is set. When the button sits in the Game screen, the pause ad state is
 * cleared before the scene changes.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// タイトルに戻る用ボタンの制御クラス
/// </summary>
public class BackTitleButtonAssistant : ButtonAssistant
{

    /// <summary>
    /// 呼ばれる場所
    /// </summary>
    public enum Location
    {
        Game,
        Result,
        StageSelect
    }

    [SerializeField]
    private Location _location = Location.Game;
    [SerializeField]
    private bool _forceReset = false;

    private bool _canTap = false;

    private IEnumerator Start()
    {
        // A PlayCount of 0, 3 or 6 waits 0.75 s before taps count; a PlayCount of 1 or 2 unlocks
        // them after the zero wait.
        if (UserData.PlayCount % 3 == 0)
        {
            yield return new WaitForSeconds(0.75f);
        }
        else {
            yield return new WaitForSeconds(0f);
        }
        this._canTap = true;
    }
    /// <summary>
    /// ボタンクリック時に行う処理を記述する
    /// </summary>
    protected override void OnClickButton()
    {
        // With _forceReset on, the button works even before the delay has passed.
        if (this._canTap || this._forceReset)
        {
            if (this._location == Location.Game)
            {
                SingletonMonoBehaviour<AdManager>.Instance.UpdateAdWithPause(false);
            }
            SingletonMonoBehaviour<SceneNavigator>.Instance.MoveScene("Title");
        }
    }
}
