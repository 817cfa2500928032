/*
 * Title-screen ad button that deactivates itself as soon as it wakes and moves the house-ad button
 * to local X 0. A click shows a wall ad.
 */
using UnityEngine;

public class TitleAdButtonAssistant : ButtonAssistant
{

    [SerializeField]
    private GameObject _houseAdButton;

    protected override void Awake()
    {
        // The base Awake runs before the object is deactivated.
        base.Awake();
        this.gameObject.SetActive(false);

        if (_houseAdButton != null)
        {
            _houseAdButton.transform.SetLocalPositionX(0);
        }
    }

    /// <summary>
    /// クリック時に呼ばれる処理
    /// </summary>
    protected override void OnClickButton()
    {
        SingletonMonoBehaviour<AdManager>.Instance.ShowWallAd();
    }
}
