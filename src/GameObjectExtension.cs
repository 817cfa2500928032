using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// GameObjectの拡張メソッド
/// </summary>
public static class GameObjectExtension
{
    /// <summary>
    /// 子オブジェクトをローカル原点に作成する
    /// </summary>
    public static GameObject CreateChild(this GameObject self, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(self.transform);
        child.transform.localPosition = Vector3.zero;
        return child;
    }

    /// <summary>
    /// 直下の子オブジェクトを取得する
    /// </summary>
    public static List<GameObject> GetChildren(this GameObject self)
    {
        var children = new List<GameObject>();
        foreach (Transform child in self.transform)
        {
            children.Add(child.gameObject);
        }
        return children;
    }
}
