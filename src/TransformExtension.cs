/*
 * Extension helpers that set a Transform's local scale, or only the x of its local position.
 */
using UnityEngine;

/// <summary>
/// Transformの拡張メソッド
/// </summary>
public static class TransformExtension
{
    public static void SetLocalScale(this Transform self, float x, float y, float z)
    {
        self.localScale = new Vector3(x, y, z);
    }

    public static void SetLocalPositionX(this Transform self, float x)
    {
        // Vector3 is a struct, so a copy is edited and assigned back; assigning localPosition.x
        // directly does not compile.
        var position = self.localPosition;
        position.x = x;
        self.localPosition = position;
    }
}
