/*
 * When the system language is Japanese, swaps in Japanese artwork at start. It sets either a
 * Sprite on a uGUI Image or a sprite name on an NGUI UISprite, which is also copied to any
 * UIButton on the object. Other languages keep the art set in the scene.
 */
using UnityEngine;

public class LocalizeImage : MonoBehaviour
{
	// UI.Imageに入れるとき
	// NGUIのSprite.spriteNameに入れるとき
	[SerializeField]
	private bool NGUI;
	[SerializeField]
	private string japanNameNGUI;
	[SerializeField]
	private Sprite japanName;
	private UnityEngine.UI.Image img;
	private UISprite sprite;
	// UI.Imageを適用する時にSetNativeSizeをするかどうか
	[SerializeField]
	private bool setNativeSize = true;

	// Use this for initialization
	private void Start()
	{
		// 日本語なら
		if (Application.systemLanguage == SystemLanguage.Japanese)
		{
			// Each path needs its component on this object.
			if (!this.NGUI)
			{
                this.img = this.GetComponent<UnityEngine.UI.Image>();
                this.img.sprite = this.japanName;
                if (this.setNativeSize)
				{
                    this.img.SetNativeSize();
				}
			}
			else
			{
                this.sprite = this.GetComponent<UISprite>();
                this.sprite.spriteName = this.japanNameNGUI;
                // All four state names are overwritten, so a hover, press or disable cannot switch
                // back to the original art.
                var button = gameObject.GetComponent<UIButton>();
                if (button != null)
				{
                    button.disabledSprite = japanNameNGUI;
                    button.pressedSprite = japanNameNGUI;
                    button.hoverSprite = japanNameNGUI;
                    button.normalSprite = japanNameNGUI;
				}
			}
		}
	}
}
