/*
 * Writes the cached score of the finished play into this GameObject's UILabel once at Start; with
 * the default format, 42 shows as "42pts".
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ゲーム内のスコア表示用ラベルの制御クラス
/// </summary>
public class ResultLabel : MonoBehaviour
{
    [SerializeField]
    private string _textFormat = "{0}pts";

    //--------------------------------------------

    // Use this for initialization
    private void Start()
    {
        this.GetComponent<UILabel>().text = string.Format(_textFormat, CacheData.Entity.CurrentScore);
    }
}
