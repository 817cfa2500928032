using UnityEngine;

/// <summary>
/// Transformの拡張メソッド
/// </summary>
public static class TransformExtension
{
    public static void AddLoacalScaleX(this Transform self, float x)
    {
        var scale = self.localScale;
        scale.x += x;
        self.localScale = scale;
    }

    public static void AddLoacalScaleY(this Transform self, float y)
    {
        var scale = self.localScale;
        scale.y += y;
        self.localScale = scale;
    }

    public static void SetLocalScale(this Transform self, float x, float y, float z)
    {
        self.localScale = new Vector3(x, y, z);
    }

    public static void SetLocalPositionX(this Transform self, float x)
    {
        var position = self.localPosition;
        position.x = x;
        self.localPosition = position;
    }
}
