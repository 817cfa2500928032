/*
 * Shows the saved high score in this GameObject's UILabel once at Start; with the default format,
 * 120 becomes "BEST : 120pts".
 */
using UnityEngine;

public class BestLabel : MonoBehaviour
{
    [SerializeField]
    private string _textFormat = "BEST : {0}pts";

    //---------------------------------------------

    private void Start()
    {
        this.UpdateText();
    }

    protected void UpdateText()
    {
        this.gameObject.GetComponent<UILabel>().text = string.Format(_textFormat, UserData.HighScore);
    }
}
