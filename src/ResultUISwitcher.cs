/*
 * Turns on or off every other MonoBehaviour under this object, once at Start. They are enabled
 * only when the last result and the project's game type both match the flags chosen in the
 * inspector. The switcher itself stays enabled, so it decides before the result UI components act.
 */
using UnityEngine;

/// <summary>
/// リザルト画面のUIをゲーム結果に応じて切り替える
/// ※リザルト画面に直接アタッチせず、子オブジェクトにアタッチ。
///   アタッチしたオブジェクトが常にアクティブで、
///   その子オブジェクトのアクティブが切り替わる(リザルトUIが呼ばれる前にResultUISwitcherが
///   呼ばれている必要があるため)
/// </summary>
[ExecuteInEditMode]
public class ResultUISwitcher : MonoBehaviour {

    /// <summary>
    /// リザルトの種類
    /// </summary>
    [System.Flags]
    private enum ResultType {
        GameOver    = 1 << 0,
        AllClear    = 1 << 1,
        Clear       = 1 << 2,
    }

    /// <summary>
    /// 表示対象の種類
    /// </summary>
    [SerializeField, EnumFlags]
    private ResultType _targetResultType;
    [SerializeField, EnumFlags]
    private GameType _targetGameType;

    /// <summary>
    /// 初期化
    /// </summary>
    private void Start() {
        UpdateState();
    }

    /// <summary>
    /// リザルトの状態更新
    /// </summary>
    private void UpdateState() {

        // イベント時の結果を取得
        ResultType resultType = ResultType.GameOver;
        if (CacheData.Entity.IsClear) {
            // A clear counts as AllClear on the final stage or beyond, and in Mini games always;
            // any other clear is a plain Clear.
            if (CacheData.Entity.StageNo >= UnityProjectSetting.Entity.StageNum || UnityProjectSetting.Entity.GameType == GameType.Mini) {
                resultType = ResultType.AllClear;
            } else {
                resultType = ResultType.Clear;
            }
        }

        // イベント時と設定が合致している場合のみ表示
        bool newActiveValue = (_targetResultType.HasFlag(resultType)) && (_targetGameType.HasFlag(UnityProjectSetting.Entity.GameType));
        // GetComponentsInChildren also returns this object's own components, so the switcher skips
        // itself and stays enabled.
        foreach (MonoBehaviour mb in this.GetComponentsInChildren<MonoBehaviour>()) {
            if (mb != this) {
                mb.enabled = newActiveValue;
            }
        }
    }

}
