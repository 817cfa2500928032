/*
 * Starts the game as soon as the scene starts, through GameManager.Begin, and then deactivates its
 * own GameObject.
 */
using UnityEngine;

/// <summary>
/// ゲームのヘルプの動作を制御するクラス
/// </summary>
public class GameHelp : MonoBehaviour
{
    //---------------------------------------------

    private void Start()
    {
        this.GameStart();
    }

    //---------------------------------------------

    /// <summary>
    /// ゲーム開始処理
    /// </summary>
    private void GameStart()
    {
        SingletonMonoBehaviour<GameManager>.Instance.Begin();
        this.gameObject.SetActive(false);
    }

    //---------------------------------------------
}
