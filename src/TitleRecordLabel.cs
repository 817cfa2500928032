using UnityEngine;


/// <summary>
/// Sets the UILabel on this object to "Best " plus the stored high score, once at Start.
/// </summary>
public class TitleRecordLabel : MonoBehaviour {
    void Start()
    {
        GetComponent<UILabel>().text = "Best " + UserData.HighScore.ToString();
    }
}
