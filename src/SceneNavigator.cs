/*
 * Wraps SceneManager with two kinds of transition. MoveScene loads a scene at once, while
 * MoveSceneFade starts a fade on the attached FadeTransition. FadeOutEnd, meant to run when that
 * fade ends, raises OnFinishedFadeOut, loads the stored scene, frees memory and fades back in.
 * _isFading links the two halves and blocks new fades in between. Loaded scenes are reported by
 * build index through OnLoadedScene.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// シーン遷移及び
/// </summary>
public class SceneNavigator : SingletonMonoBehaviour<SceneNavigator>
{
    #region フィールド変数
    private string _afterSceneName = string.Empty;
    private string _beforeSceneName = string.Empty;

    private bool _isFading;
    private int _titleCount;

    private FadeTransition _fadeTransition;

    #endregion

    #region イベント
    //フェードアウトが終了したときのイベント or デリゲートのインスタンスを生成
    public event Action OnFinishedFadeOut = ()=>{ };
    //シーンが切り替わっていった時に通知を受けるイベント
    public event Action<int> OnLoadedScene = (a) => { };
    #endregion

    #region プロパティ
    public bool IsFading
    {
        get { return _isFading; }
    }
    public string BeforeSceneName
    {
        get { return _beforeSceneName; }
    }
    public string CurrentSceneName
    {
        get { return SceneManager.GetActiveScene().name; }
    }
    public int CurrentSceneNo
    {
        get { return SceneManager.GetActiveScene().buildIndex; }
    }
    public int TitleCount
    {
        get { return _titleCount; }
    }

    #endregion

    protected override void Init()
    {
        base.Init();

        this._fadeTransition = gameObject.AddComponent<FadeTransition>();
       
        //シーンが読まれたら実行するメソッドを登録（OnSceneLoaded）
        SceneManager.sceneLoaded += OnSceneLoaded;

    }

    //シーンの挿入（オプション的な意味）
    public void AddScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName,LoadSceneMode.Additive);
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode sceneMode)
    {
        //登録されているメソッドにシーン番号を通知する
        OnLoadedScene(scene.buildIndex);
    }

    private bool needToMoveLoadScene()
    {
        // Only LevelSelect games use this check.
        if (UnityProjectSetting.Entity.GameType != GameType.LevelSelect) return false;

        //追加したシーンから来たかどうか
        int currentStageNo = CacheData.Entity.StageNo;

        // With LoadStageNo at 6, (stage-1) % 5 must be 0, so stages 6, 11 and 16 qualify; stage 1
        // never does.
        if (currentStageNo == 1 ||(currentStageNo-1) % (UnityProjectSetting.Entity.LoadStageNo - 1) != 0) return false;
        // Leaving the Result scene counts only after a clear.
        if (CurrentSceneName == "Result" && !CacheData.Entity.IsClear) return false;

        return true;
    }
    //シーンの変更
    public void MoveScene(string setSceneName)
    {
        //AfterSceneNameわ移動後のシーンの名前を格納（初期化も兼ねてる）
        _afterSceneName = setSceneName;
        // Read before LoadScene, while the old scene is still active.
        _beforeSceneName = CurrentSceneName;
        SceneManager.LoadScene(setSceneName);

        Time.timeScale = 1;
    }

    //FADEOUTさせる。BACKBT＿O＿CLIcK
    public void MoveSceneFade(string setSceneName)
    {
        // A second call during a fade is ignored, so the first target is kept.
        if (_isFading) return;
        //シーンが遷移しているかどうか
        _isFading = true;
        //次に遷移させるシーンを格納
        this._afterSceneName = setSceneName;
        //現在のシーンを格納
        this._beforeSceneName = CurrentSceneName;
        //Titleシーンならタイトル数を１増やす
        if (_beforeSceneName == "Title") ++this._titleCount;
        //フェードを始める
        this._fadeTransition.FadeOut();
    }

    //フェードアウトが終わると実行される
    public void FadeOutEnd()
    {
        // With no pending fade, nothing happens, so a stray call can't reload a scene.
        if (!_isFading) return;
        //時間を通常に戻す
        Time.timeScale = 1;

        //OnFinishedFadeOutイベントを実行してから、以下のシーン遷移を行う。
        OnFinishedFadeOut();
        SceneManager.LoadScene(_afterSceneName);
        
       
            //不要な物を捨てる
        Resources.UnloadUnusedAssets();
            //ガーベージコレクトを強制的に動作させる
        GC.Collect();

        // Cleared before the fade-in, so a new MoveSceneFade may start while it is still running.
        this._isFading = false;
        _fadeTransition.FadeIn();//フェードイン
    }
}
