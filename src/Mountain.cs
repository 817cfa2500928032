/*
 * Shows the mountain for the stage saved in PlayerPrefs (default 1); for example, stage 3 gives
 * main_back_mountain_stage03.
 */
using UnityEngine;

public class Mountain : MonoBehaviour
{
    private UISprite _sprite;
    private string _name = "main_back_mountain_stage0{0}";

    private void Start()
    {
        this._sprite = GetComponent<UISprite>();
        int stage = PlayerPrefs.GetInt("STAGE_SELECTED", 1);
        if (stage != 1)
        {
            this._sprite.spriteName = string.Format(this._name, stage);
        }
    }
}
