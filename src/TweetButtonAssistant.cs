/*
 * Shares through ShareManager.Tweet using the configured _location. It uses the same start delay
 * as the back-to-title button: 0.75 s when PlayCount is a multiple of 3, otherwise none.
 */
using UnityEngine;
using System.Collections;

public class TweetButtonAssistant : ButtonAssistant
{
    [SerializeField]
    private ShareLocation _location;

    private bool _canTap = false;

    private IEnumerator Start()
    {
        if(UserData.PlayCount % 3 == 0){
            yield return new WaitForSeconds(0.75f);
        }
        else {
            yield return new WaitForSeconds(0f);
        }
        _canTap = true;
    }

    /// <summary>
    /// ボタンクリック時に行う処理を記述する
    /// </summary>
    protected override void OnClickButton()
    {
        // Taps made before the delay ends still play the button sound through the base class, but
        // do nothing else.
        if (_canTap) {
            SingletonMonoBehaviour<ShareManager>.Instance.Tweet(_location);
        }
    }
}
