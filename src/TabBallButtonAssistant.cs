/*
 * Ball tab button: a click asks BallController to show tab 0. Start caches the TweenScale and
 * TweenPosition on the same object and sets the notice icon. SelectAnim plays both tweens forward
 * and UnselectAnim plays them in reverse, so selection and deselection mirror each other.
 */
using UnityEngine;

public class TabBallButtonAssistant : ButtonAssistant {

    /// <summary>スケーリング用のTweenScale</summary>
    private TweenScale _scaleTw;

    /// <summary>移動用のTweenPosition</summary>
    private TweenPosition _positionTw;

    [SerializeField]
    private GameObject _icon;

    void Start () {
        _scaleTw    = GetComponent<TweenScale>();
        _positionTw = GetComponent<TweenPosition>();
        CheckShowIcon();
    }

    public void CheckShowIcon()
    {
        _icon.SetActive(false);
        // Checks balls 1 to 9 and shows the icon as soon as any of them has state 1, meaning
        // unlocked but not yet used.
        for(int i = 0 ; i < 9 ; i++)
        {
            if(PlayerPrefs.GetInt($"BALL_UNLOCK_{i + 1}" , 0) == 1)
            {
                _icon.SetActive(true);
                break;
            }
        }
    }

    /// <summary>
	/// クリック時に呼ばれる処理
	/// </summary>
	protected override void OnClickButton() {
        SingletonMonoBehaviour<BallController>.Instance.ShowTab(0);
    }

    /// <summary>
    /// 選択された時のアニメーション
    /// </summary>
    public void SelectAnim()
    {
        _scaleTw.PlayForward();
        _positionTw.PlayForward();
    }

    /// <summary>
    /// 選択が外れた時のアニメーション
    /// </summary>
    public void UnselectAnim()
    {
        _scaleTw.PlayReverse();
        _positionTw.PlayReverse();
    }
}
