// Stand-in for the Tenjin SDK: the instance keeps its API key and logs that it started; it sends
// nothing over the network.
using UnityEngine;

public abstract class BaseTenjin : MonoBehaviour
{
    public string apiKey { get; private set; }

    public virtual void Init(string apiKey)
    {
        this.apiKey = apiKey;
        Debug.Log("[Tenjin] started");
    }
}

public class AndroidTenjin : BaseTenjin { }
