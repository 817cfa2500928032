using UnityEngine;

/// <summary>
/// インスペクターでenumをフラグ（複数選択）として表示するための属性
/// </summary>
public class EnumFlagsAttribute : PropertyAttribute
{
}
