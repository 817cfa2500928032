using UnityEngine;

/// <summary>
/// シーン上に一つだけ存在するMonoBehaviour。Instanceは初期化済みのものを返す。
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviourWithInit where T : MonoBehaviourWithInit
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            // A destroyed instance compares equal to null, so the next scene's one is looked up.
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
                if (_instance == null)
                {
                    Debug.LogError(typeof(T) + " is not in the scene");
                    return null;
                }
            }
            _instance.InitIfNeeded();
            return _instance;
        }
    }

    protected override void Awake()
    {
        // 二つ目のインスタンスは自分を破棄する
        if (this != Instance)
        {
            Destroy(this);
            return;
        }
        base.Awake();
    }
}
