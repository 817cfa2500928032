using UnityEngine;

/// <summary>
/// ボール選択ボタン（StageSelectButtonAssistantのボール版）
/// </summary>
public class BallSelectButtonAssistant : ButtonAssistant
{
    [SerializeField]
    private GameObject _icon;
    [SerializeField]
    private GameObject _check;
    private UISprite _sprite;
    ///<summary>ボールの番号（オブジェクト名）</summary>
    private int idx;

    void Start()
    {
        idx = int.Parse(gameObject.name);
        _sprite = GetComponent<UISprite>();
        SingletonMonoBehaviour<BallController>.Instance.BallList.Add(this);
        Refresh();
    }

    /// <summary>
    /// 0:未解除 1:解除済み未選択 2:選択済み。ボール1は常に2
    /// </summary>
    private void Refresh()
    {
        int state = idx == 1 ? 2 : PlayerPrefs.GetInt($"BALL_UNLOCK_{idx}", 0);
        _sprite.spriteName = state == 0 ? $"skin_ball0{idx}_lock" : $"skin_ball0{idx}";
        if (state == 0)
        {
            DisableButton();
        }
        else
        {
            EnableButton();
        }
        UpdateButton(_sprite.spriteName);
        _icon.SetActive(state == 1);
        _check.SetActive(PlayerPrefs.GetInt("BALL_SELECTED", 1) == idx);
    }

    protected override void OnClickButton()
    {
        SingletonMonoBehaviour<BallController>.Instance.UncheckAllBall();
        PlayerPrefs.SetInt($"BALL_UNLOCK_{idx}", 2);
        PlayerPrefs.SetInt("BALL_SELECTED", idx);
        PlayerPrefs.Save();
        Refresh();
        SingletonMonoBehaviour<BallController>.Instance.CheckShowIcon();
    }

    public void Uncheck()
    {
        _check.SetActive(false);
    }
}
