/*
 * Pools GameObjects by prefab name. Awake clones each prefab under
 * Resources/Prefab/RecyclingObject into an inactive template and gives it an empty list. Get hands
 * out a pooled instance or a fresh clone, then calls RecyclingObject.Init. Release calls
 * RecyclingObject.Release, deactivates the object and lists it for reuse.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 继承这个类，实现自己的初始化和释放方法
/// </summary>
public class RecyclingObject : MonoBehaviour
{
    /// <summary>
    /// Hook that Get runs after the object is activated; the base version does nothing.
    /// </summary>
    public virtual void Init()
    {
        return;
    }

    /// <summary>
    /// Hook that Release runs before the object is deactivated.
    /// </summary>
    public virtual void Release()
    {
        return;
    }
}

/// <summary>
/// 简易的对象池，对象要继承RecyclingObject
/// </summary>
public class RecyclingObjectPool : MonoBehaviour
{
    //对象池，放置不在Active状态的对象
    private Dictionary<string, List<GameObject>> _pool = new Dictionary<string, List<GameObject>>();
    //用来做克隆的对象的引用
    private Dictionary<string, GameObject> _originalDict = new Dictionary<string, GameObject>();

    void Awake()
    {
        //Resources/Prefab/RecyclingObject以下的预制体用来初始化对象池
        List<GameObject> originalObjects = new List<GameObject>(Resources.LoadAll<GameObject>("Prefab/RecyclingObject"));

        //对每一个预制体，生成一个实例
        foreach (var originalObject in originalObjects)
        {
            //如果是从Resources/Prefab/RecyclingObject以下的预制体，实例要存放对象池下
            GameObject instance = Instantiate(originalObject);
            instance.transform.parent = transform;
            // Instantiate appends "(Clone)" to the name, so it is reset to the prefab name, which
            // is the key for both dictionaries.
            instance.name = originalObject.name;
            //实例放到原点
            instance.transform.position = Vector3.zero;
            //实例放到原实例的字典里
            _originalDict[instance.name] = instance;
            //实例名加入对象池字典
            _pool[instance.name] = new List<GameObject>();
            //实例在对象池里要设为非Active状态
            instance.SetActive(false);
        }
    }
   // Get方法，参数是对象池的对象名（预制体名）如果对象池中没有那个对象则生成一个
    public GameObject Get(string objectName)
    {
        GameObject instance = null;

        // An empty name, or a name with no prefab, logs an error and returns null.
        if (objectName.IsNullOrEmpty())
        {
            Debug.LogError("名前がありません！");
            return null;
        }
        else if (!_pool.ContainsKey(objectName))
        {
            Debug.LogError(objectName + "はありません！");
            return null;
        }

        if (_pool[objectName].Count > 0)
        {
            // Takes the first idle instance from the list.
            instance = _pool[objectName][0];
            _pool[objectName].Remove(instance);
        }
        else
        {
            instance = Instantiate(_originalDict[objectName]);
            // Renamed for the same reason as the template, so Release can find its list.
            instance.name = objectName;
            instance.transform.parent = this.transform;
        }
        instance.SetActive(true);
        if (instance.GetComponent<RecyclingObject>() != null)
            instance.GetComponent<RecyclingObject>().Init();

        return instance;
    }
    //释放对象池对象方法
    public void Release(GameObject target)
    {
        if (target.GetComponent<RecyclingObject>() != null)
            target.GetComponent<RecyclingObject>().Release();

        target.SetActive(false);
        target.transform.parent = this.transform;
        // Looked up by target.name, so the object must keep the name Get gave it; a name with no
        // list throws KeyNotFoundException.
        _pool[target.name].Add(target);
    }
}
