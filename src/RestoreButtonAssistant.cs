/*
 * Requests restoring purchases from AdManager on click.
 */
using UnityEngine;

public class RestoreButtonAssistant : ButtonAssistant
{
    protected override void OnClickButton()
    {
        SingletonMonoBehaviour<AdManager>.Instance.Restore();
    }
}
