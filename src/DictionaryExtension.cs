using System.Collections.Generic;

/// <summary>
/// Dictionaryの拡張メソッド
/// </summary>
public static class DictionaryExtension
{
    /// <summary>
    /// キーがなければdefaultValueを返す
    /// </summary>
    public static TValue GetValueOrDefault<TKey, TValue>(this Dictionary<TKey, TValue> self, TKey key, TValue defaultValue)
    {
        TValue value;
        return self.TryGetValue(key, out value) ? value : defaultValue;
    }
}
