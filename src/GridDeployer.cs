using UnityEngine;

/// <summary>
/// 子オブジェクトを格子状に並べる
/// </summary>
public class GridDeployer : MonoBehaviour
{
    public enum PivotType
    {
        First, // 最初の子の位置から並べる
    }

    public PivotType NextPivot = PivotType.First;
    // 子同士の間隔（xは右へ、yは下へ）
    public Vector2 Space = Vector2.zero;
    // 一行に並べる数（0なら一行）
    public int Limit;

    /// <summary>
    /// 子オブジェクトを並べる
    /// </summary>
    public void Deploy()
    {
        var children = gameObject.GetChildren();
        if (children.Count == 0) return;

        Vector3 first = children[0].transform.localPosition;
        for (int i = 0; i < children.Count; i++)
        {
            int column = Limit > 0 ? i % Limit : i;
            int row = Limit > 0 ? i / Limit : 0;
            children[i].transform.localPosition = first + new Vector3(column * Space.x, -row * Space.y, 0);
        }
    }
}
