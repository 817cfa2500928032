/*
 * Base class for the buttons. Awake caches the UIButton, Collider and UISprite. OnClick runs only
 * while the UIButton is enabled: it plays the button sound, then calls the virtual OnClickButton
 * that subclasses override. DisableButton and EnableButton switch that flag, so a disabled button
 * ignores clicks.
 */
using UnityEngine;

[RequireComponent(typeof(UIButton))]
/// <summary>
///  ボタン制御クラス
/// </summary>
public class ButtonAssistant : MonoBehaviour
{
    protected Collider _collider;
    protected UIButton _button;
    protected UISprite _image;

    //------------------------------------------

    protected virtual void Awake()
    {
        _button = GetComponent<UIButton>();
        _collider = GetComponent<Collider>();
        _image = GetComponent<UISprite>();
    }

    /// <summary>
    /// ボタンクリック時の処理
    /// </summary>
    void OnClick()
    {
        if (_button.enabled)
        {
            SingletonMonoBehaviour<SEManager>.Instance.PlaySE("SE_Button", 0f, 1f, 1f);
            this.OnClickButton();
        }
    }

    /// <summary>
    /// ボタンクリック時の処理
    /// </summary>
    protected virtual void OnClickButton()
    {
        
    }

    /// <summary>
    /// ボタンを無効化する処理
    /// </summary>
    public virtual void DisableButton()
    {
        _button.enabled = false;
        // The disabled color becomes the default so the button looks greyed out. EnableButton
        // resets the default to white, not to its earlier value.
        _button.defaultColor = _button.disabledColor;
    }

    /// <summary>
    /// ボタンを有効化する処理
    /// </summary>
    public virtual void EnableButton()
    {
        _button.enabled = true;
        _button.defaultColor = Color.white;
    }

    /// <summary>
    /// All three state sprites get the same name, so the button looks the same on hover and press.
    /// </summary>
    protected void UpdateButton(string name)
    {
        _button.hoverSprite = name;
        _button.normalSprite = name;
        _button.pressedSprite = name;
    }
}
