/*
 * One stage button in the level menu. SetStageNo stores the number and renames the GameObject
 * zero-padded to five digits, so 7 becomes "00007". It then refreshes the label and lock state.
 * Clicking caches the stage number and loads the Game scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectButtonAssistant : ButtonAssistant
{
    [SerializeField]
    private Sprite _lockSprite;
    [SerializeField]
    private Text _stageNoText;

    [SerializeField]
    private int _stageNo = 1;

    //---------------------------------------------

    protected override void Awake()
    {
        base.Awake();

        // This uses the serialized _stageNo; SetStageNo later refreshes the button with the real
        // number.
        UpdateUI();
    }

    //---------------------------------------------

    public virtual void SetStageNo(int stageNo)
    {
        _stageNo = stageNo;
        this.name = _stageNo.ToString("D5");
        UpdateUI();
    }

    //---------------------------------------------

    private void UpdateUI()
    {
        _stageNoText.text = _stageNo.ToString();

        // A HighScore of 3 unlocks stages 1 to 4 and locks stage 5 and above.
        bool isClearedPreStage = UserData.HighScore >= _stageNo - 1;

        // UpdateUI only ever locks the button; it never restores the sprite or re-enables the
        // Button.
        if (!isClearedPreStage)
        {
            GetComponent<Image>().sprite = _lockSprite;
            GetComponent<Image>().SetNativeSize();
            GetComponent<Button>().enabled = false;
            _stageNoText.gameObject.SetActive(false);
        }
    }

    //---------------------------------------------

    protected override void OnClickButton()
    {
        CacheData.Entity.StageNo = _stageNo;
        SingletonMonoBehaviour<SceneNavigator>.Instance.MoveScene("Game");
    }
}
