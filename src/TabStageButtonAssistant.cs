/*
 * Stage tab button: a click asks BallController to show tab 1. Start caches the TweenScale and
 * TweenPosition on the same object and sets the notice icon. SelectAnim and UnselectAnim play both
 * tweens forward and in reverse.
 */
using UnityEngine;

public class TabStageButtonAssistant : ButtonAssistant
{
    /// <summary>スケーリング用のTweenScale</summary>
    private TweenScale _scaleTw;

    /// <summary>移動用のTweenPosition</summary>
    private TweenPosition _positionTw;

    [SerializeField]
    private GameObject _icon;

    void Start()
    {
        _scaleTw = GetComponent<TweenScale>();
        _positionTw = GetComponent<TweenPosition>();
        CheckShowIcon();
    }

    public void CheckShowIcon()
    {
        _icon.SetActive(false);
        // Checks stages 1 to 5 for state 1. A stage that StageSelectButtonAssistant has moved to
        // state 2 on its click no longer turns the icon on.
        for (int i = 0; i < 5; i++)
        {
            if (PlayerPrefs.GetInt($"STAGE_UNLOCK_{i + 1}", 0) == 1)
            {
                _icon.SetActive(true);
                break;
            }
        }
    }

    /// <summary>
    /// クリック時に呼ばれる処理
    /// </summary>
    protected override void OnClickButton()
    {
        SingletonMonoBehaviour<BallController>.Instance.ShowTab(1);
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
