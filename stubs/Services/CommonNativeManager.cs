// Stand-in for the OS side: the store's review page and the house-ad web page are opened through
// Application.OpenURL (printed); a cleared stage report is printed.
using UnityEngine;

public class CommonNativeManager : SingletonMonoBehaviour<CommonNativeManager>
{
    public void ShowReviewPage()
    {
        Application.OpenURL("market://details?id=" + PlayerSettingsValue.BUNDLE_IDENTIFIER);
    }

    public void ShowCommonWeb()
    {
        Application.OpenURL("market://search?q=" + PlayerSettingsValue.BUNDLE_IDENTIFIER);
    }

    public void ReportClearStageNo(int stageNo)
    {
        Debug.Log("[Native] cleared stage " + stageNo);
    }
}
