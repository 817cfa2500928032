using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// MonoBehaviourの拡張メソッド
/// </summary>
public static class MonoBehaviourExtension
{
    /// <summary>
    /// waitTime秒（スケールされた時間）待ってからactionを実行する
    /// </summary>
    public static IEnumerator DelayMethod(this MonoBehaviour mono, float waitTime, Action action)
    {
        yield return new WaitForSeconds(waitTime);
        action();
    }

    public static IEnumerator DelayMethod<T1, T2, T3>(this MonoBehaviour mono, float waitTime, Action<T1, T2, T3> action, T1 t1, T2 t2, T3 t3)
    {
        yield return new WaitForSeconds(waitTime);
        action(t1, t2, t3);
    }
}
