/*
 * Keeps this GameObject active only when CacheData flags a new record, checked once at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewRecordObject : MonoBehaviour
{

    void Start()
    {
        this.gameObject.SetActive(CacheData.Entity.IsNewRecored);
    }

}
