using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ボール・ステージ選択画面の制御クラス
/// </summary>
public class BallController : SingletonMonoBehaviour<BallController>
{
    [SerializeField]
    private GameObject _ballPanel;
    [SerializeField]
    private GameObject _stagePanel;
    [SerializeField]
    private TabBallButtonAssistant _tabBall;
    [SerializeField]
    private TabStageButtonAssistant _tabStage;

    public List<StageSelectButtonAssistant> StageList = new List<StageSelectButtonAssistant>();
    public List<BallSelectButtonAssistant> BallList = new List<BallSelectButtonAssistant>();

    /// <summary>
    /// 全ステージの☑を外す
    /// </summary>
    public void UncheckAllStage()
    {
        foreach (var stage in StageList)
        {
            stage.Uncheck();
        }
    }

    /// <summary>
    /// 全ボールの☑を外す
    /// </summary>
    public void UncheckAllBall()
    {
        foreach (var ball in BallList)
        {
            ball.Uncheck();
        }
    }

    /// <summary>
    /// タブの新着アイコンを更新する
    /// </summary>
    public void CheckShowIcon()
    {
        _tabBall.CheckShowIcon();
        _tabStage.CheckShowIcon();
    }

    /// <summary>
    /// タブを切り替える（0:ボール 1:ステージ）
    /// </summary>
    public void ShowTab(int tabNo)
    {
        bool isBall = tabNo == 0;
        _ballPanel.SetActive(isBall);
        _stagePanel.SetActive(!isBall);
        if (isBall)
        {
            _tabBall.SelectAnim();
            _tabStage.UnselectAnim();
        }
        else
        {
            _tabStage.SelectAnim();
            _tabBall.UnselectAnim();
        }
    }
}
