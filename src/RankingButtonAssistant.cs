/*
 * Shows the leaderboard when clicked, but only once a start delay has passed: 0.75 seconds when
 * the play count is a multiple of three, otherwise a single zero-second wait.
 */
using UnityEngine;
using System.Collections;

public class RankingButtonAssistant : ButtonAssistant {

    private bool _canTap;
    
    private IEnumerator Start() {
        if (UserData.PlayCount % 3 == 0)
        {
            yield return new WaitForSeconds(0.75f);
        }
        else
        {
            yield return new WaitForSeconds(0f);
        }

        _canTap = true;
    }
    
	/// <summary>
	/// クリック時に呼ばれる処理
	/// </summary>
	protected override void OnClickButton() {

        // Clicks made before Start finishes its wait are ignored.
        if(_canTap)
        {
            // リーダーボードの表示
            SingletonMonoBehaviour<RankingManager>.Instance.ShowLeaderBoard();
        }   
    }
}
