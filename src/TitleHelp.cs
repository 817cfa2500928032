using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// When pressed, activates the main object, hides itself, and calls AdManager's UpdateAdWithScene
/// with "Title" and false.
/// </summary>
public class TitleHelp : MonoBehaviour, IPointerDownHandler {

    [SerializeField]
    private GameObject _main;

    public void OnPointerDown(PointerEventData eventData)
    {
        _main.SetActive(true);
        this.gameObject.SetActive(false);

        SingletonMonoBehaviour<AdManager>.Instance.UpdateAdWithScene("Title", false);
    }
}
