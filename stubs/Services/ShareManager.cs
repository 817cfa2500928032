// Stand-in for the OS share sheet: the text to share is printed instead of being handed over.
using UnityEngine;

public class ShareManager : SingletonMonoBehaviour<ShareManager>
{
    public void Tweet(ShareLocation location)
    {
        string text = location == ShareLocation.Title
            ? "Play " + PlayerSettingsValue.PRODUCT_NAME + "!"
            : "I scored " + CacheData.Entity.CurrentScore + "pts in " + PlayerSettingsValue.PRODUCT_NAME + "!";
        Debug.Log("[Share] " + text);
    }
}
