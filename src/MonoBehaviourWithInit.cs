using UnityEngine;

/// <summary>
/// Init()を一度だけ実行するMonoBehaviour。Awakeか、先にInstanceから呼ばれた時に実行される。
/// </summary>
public class MonoBehaviourWithInit : MonoBehaviour
{
    private bool _isInitialized;

    /// <summary>
    /// 初期化処理（インスタンスごとに一度だけ）
    /// </summary>
    protected virtual void Init()
    {
    }

    internal void InitIfNeeded()
    {
        if (_isInitialized) return;
        _isInitialized = true;
        Init();
    }

    protected virtual void Awake()
    {
        InitIfNeeded();
    }
}
