/*
 * Defines only an empty Start, so it has no effect when the scene runs.
 */
using UnityEngine;

public class LoadSceneBack : MonoBehaviour
{
    void Start()
    {
    }
}
