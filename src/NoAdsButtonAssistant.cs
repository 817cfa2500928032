/*
 * Starts the ad-removal purchase through AdManager on click.
 */
using UnityEngine;

public class NoAdsButtonAssistant : ButtonAssistant
{
    protected override void OnClickButton()
    {
        SingletonMonoBehaviour<AdManager>.Instance.Buy();
    }
}
