/*
 * Shows the running score in this GameObject's UILabel. Start chooses the first value: the saved
 * LAST_SCORE when CONTINUE_GAME is 1, otherwise 0. Either way it then subscribes to
 * GameManager.OnChangeScore, so each score change is reformatted through _textFormat.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// ゲーム内のスコア表示用ラベルの制御クラス
/// </summary>
[ExecuteInEditMode]
public class GameScoreLabel : MonoBehaviour
{
    private UILabel _label;

    [SerializeField]
    private string _textFormat = "{0}";

    //--------------------------------------------

    // Use this for initialization
    private void Start()
    {
        _label = this.GetComponent<UILabel>();
        // Keys that are not yet saved read as 0, so a first run shows a score of 0.
        if (PlayerPrefs.GetInt("CONTINUE_GAME", 0) == 1)
        {
            this.UpdateText(PlayerPrefs.GetInt("LAST_SCORE", 0));
            SingletonMonoBehaviour<GameManager>.Instance.OnChangeScore += this.UpdateText;
        }
        else
        {
            this.UpdateText(0);
            SingletonMonoBehaviour<GameManager>.Instance.OnChangeScore += this.UpdateText;
        }
    }

    //--------------------------------------------

    /// <summary>
    /// テキストの表示を更新する
    /// </summary>
    private void UpdateText(int score)
    {
        _label.text = string.Format(_textFormat, score);
    }
}
