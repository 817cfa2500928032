using System;
using UnityEngine;
using System.Collections.Generic;

public static class Tenjin
{
    public delegate void DeferredDeeplinkDelegate(Dictionary<string, string> deferredLinkData);

    /// <summary>
    /// Function to get a Tenjin instance with specified API key
    /// </summary>
    public static BaseTenjin getInstance(string apiKey)
    {
        // There is one instance per API key, and repeat calls reuse it. A null key throws in the
        // dictionary.
        if (!_instances.ContainsKey(apiKey))
        {
            _instances.Add(apiKey, createTenjin(apiKey));
        }

        return _instances[apiKey];
    }

    /// <summary>
    /// Function to create Tenjin instance if one doesn't exist for the specified API key.
    /// </summary>

    static BaseTenjin createTenjin(string apiKey)
    {
        GameObject tenjinGameObject = new GameObject("Tenjin");
        // The object is hidden, never saved, and kept across scene loads, so the instance lives
        // for the whole run.
        tenjinGameObject.hideFlags = HideFlags.HideAndDontSave;

        UnityEngine.Object.DontDestroyOnLoad(tenjinGameObject);
        BaseTenjin newInstance = tenjinGameObject.AddComponent<AndroidTenjin>();

        newInstance.Init(apiKey);
        return newInstance;
    }

    static Dictionary<string, BaseTenjin> _instances = new Dictionary<string, BaseTenjin>();
}
