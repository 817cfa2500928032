/*
 * One stage-select button whose stage number is taken from its GameObject name. On Start it adds
 * itself to BallController's StageList and draws its look from the stage's unlock state in
 * PlayerPrefs. A click marks the stage as used and selected, saves, redraws, and has
 * BallController clear the other checks and refresh the outside icons.
 */
using UnityEngine;

public class StageSelectButtonAssistant : ButtonAssistant
{
	[SerializeField]
    private GameObject _icon;
    [SerializeField]
    private GameObject _check;
    private UISprite _sprite;
    ///<summary>現在のオブジェの番号</summary>
    private int idx;
    /// <summary>
    /// ロック解除されてる時のスプライト名<br/>
    /// プレースホルダー{0}を埋めてスプライト名を定義する
    /// </summary>
    private string nameUnlock = "skin_stage0{0}";
    /// <summary>
    /// ロック解除されてない時のスプライト名<br/>
    /// プレースホルダー{0}を埋めてスプライト名を定義する
    /// </summary>
    private string nameLock = "skin_stage0{0}_lock";

    void Start()
    {
        // The GameObject name must be a plain integer, or int.Parse throws a FormatException; a
        // name of "3" gives stage 3.
        idx = int.Parse(gameObject.name);
        _sprite = GetComponent<UISprite>();
        SingletonMonoBehaviour<BallController>.Instance.StageList.Add(this);
        Refresh();
    }

    /// <summary>
    /// ロック状態を確認してUIを切り替える
    /// </summary>
    private void Refresh()
    {
        // The state values are 0 for locked, 1 for unlocked but not yet used (this shows _icon),
        // and 2 for used. Any other value leaves the visuals as they were.
        int state = PlayerPrefs.GetInt($"STAGE_UNLOCK_{idx}" , 0);
        // Stage 1 is always treated as used, whatever is stored for it.
        if (idx == 1) state = 2;

        // 未解除
        if(state == 0)
        {
            DisableButton();
            // With idx 3 this gives "skin_stage03_lock"; idx 10 gives "skin_stage010_lock",
            // because the 0 is part of the pattern.
            _sprite.spriteName = $"{string.Format(nameLock , idx)}";
            UpdateButton(_sprite.spriteName);
            _icon.SetActive(false);
            _check.SetActive(false);
        }
        // アイコン消費せず解除
        else if(state == 1)
        {
            // Unlike the other two branches, this one does not pass the sprite name to
            // UpdateButton.
            _sprite.spriteName = $"{string.Format(nameUnlock , idx)}";
            EnableButton();
            _icon.SetActive(true);
            _check.SetActive(false);
        }
        // 解除済み
        else if(state == 2)
        {
            EnableButton();
            _sprite.spriteName = $"{string.Format(nameUnlock , idx)}";
            UpdateButton(_sprite.spriteName);
            _icon.SetActive(false);
            _check.SetActive(false);
        }

        // 使用中なら_check表示
        if(PlayerPrefs.GetInt("STAGE_SELECTED" , 1) == idx)
        {
            _check.SetActive(true);
        }
    }

    /// <summary>
    /// クリック時に呼ばれる処理
    /// </summary>
    protected override void OnClickButton()
    {
        // Clearing every check first lets the Refresh below turn on only this button's check,
        // since STAGE_SELECTED now equals idx.
        SingletonMonoBehaviour<BallController>.Instance.UncheckAllStage();
        // Writing state 2 uses up a state-1 unlock, which hides this button's _icon on the redraw.
        PlayerPrefs.SetInt($"STAGE_UNLOCK_{idx}" , 2);
        PlayerPrefs.SetInt("STAGE_SELECTED" , idx);
        PlayerPrefs.Save();
        Refresh();
        // 外のアイコン切り替え
        SingletonMonoBehaviour<BallController>.Instance.CheckShowIcon();
    }

    /// <summary>
    /// 外部から☑表示を解く
    /// </summary>
    public void Uncheck()
    {
        _check.SetActive(false);
    }
}
