/*
 * Writes the cached stage number into a UI Text once at Start. The number is padded to two digits
 * before it goes into _textFormat: 3 becomes "03", and 123 stays "123".
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// ゲーム内のステージ番号表示用ラベルの制御クラス
/// </summary>
[ExecuteInEditMode]
public class GameStageNoLabel : MonoBehaviour
{
    [SerializeField]
    private string _textFormat = "{0}";

    //--------------------------------------------

    // Use this for initialization
    private void Start()
    {
        this.UpdateText();
    }

    //--------------------------------------------

    /// <summary>
    /// テキストの表示を更新する
    /// </summary>
    private void UpdateText()
    {
        this.gameObject.GetComponent<Text>().text = string.Format(_textFormat, CacheData.Entity.StageNo.ToString("D2"));
    }
}
