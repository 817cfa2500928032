/*
 * A mode button. At Start it shows the high score times 100 in the optional text. On click it
 * caches _stageNo and deactivates the assigned _eventSystem object. It does not change the scene
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModeSelectButtonAssistant : ButtonAssistant
{
    [SerializeField]
    private Text _bestScoreText;

    [SerializeField]
    private GameObject _eventSystem;
    
    [SerializeField]
    private int _stageNo = 1;

    //-------------------------------------------

    void Start()
    {
        if (_bestScoreText != null)
        {
            // A HighScore of 5 shows as 500.
            int score = Mathf.RoundToInt(UserData.HighScore * 100);
            _bestScoreText.text = score + string.Empty;
        }
    }

    //-------------------------------------------

    protected override void OnClickButton()
    {
        CacheData.Entity.StageNo = _stageNo;
        _eventSystem.SetActive(false);
    }
}
