/*
 * Runs one play session. Init hides every theme background and shows the one saved under
 * STAGE_SELECTED. Start restores a continued score, then either loads the stage scene additively
 * or reads the stage number from the scene name. During play AddScore raises OnChangeScore and, in
 * the Game scene, adds to a saved lifetime total that unlocks balls and stages. End saves the
 * score, updates high scores and rankings, records results in CacheData, fades out the BGM and
 * moves to Game or Result.
 */
using UnityEngine;
using System;

public class GameManager : SingletonMonoBehaviour<GameManager>
{
    public int _score;
    //今ゲーム中かどうか
    private bool _isPlayingGame;
    //現在のプレイモード
    public PlayMode playMode;
    //ゲームプレイスクリプト（Game,GameTop）
    public GameObject gamePlay;

    //ゲーム開始时的背景
    private GameObject background;

    // 继续消费弹出框
    [SerializeField] private GameObject dialogContinue;
    // 继续以后 请求按钮
    [SerializeField] private GameObject noThanksButton;
    // 新球解锁的文字
    [SerializeField] private GameObject labelNewBall;
    // 新增障碍的文字
    [SerializeField] private GameObject labelNewStage;
    // 新增障碍的文字
    [SerializeField] private GameObject labelNewStageTop;


    #region 游戏背景ゲームのスタートとゲームのクリア時の背景。

    // 不同主题时挂载的背景
    [SerializeField] private GameObject[] _theme;
    //特殊背景(只用于Stage03中)
    [SerializeField] private GameObject _snowEffect;

    #endregion


    // 是否继续消费过了
    public bool _alreadyContinue = false;
    /// <summary>
    /// Initialized with empty handlers, so raising these events needs no null check.
    /// </summary>
    public event Action<bool> OnGameEnd = (a) => { };
    public event Action<int> OnChangeScore = (a) => { };

    public enum PlayMode
    {
        PlayModeTitle,
        PlayModeGame,
        PlayModeTutorial
    }

    // ポーズ広告が表示できるかどうか
    private bool _canShowPauseAds = true;
    public bool CanShowPauseAds
    {
        get
        {
            return _canShowPauseAds;
        }
    }

    public bool IsPlayingGame
    {
        get
        {
            return _isPlayingGame;
        }
    }

    protected override void Init()
    {
        base.Init();
        this._isPlayingGame = false;
        CacheData.Entity.IsClear = false;

        //选择的主题，ディフォルトが１
        int theme = PlayerPrefs.GetInt("STAGE_SELECTED", 1);
        for (int i = 0; i < this._theme.Length; i++)
        {
            this._theme[i].SetActive(false);
        }

        _theme[theme - 1].SetActive(true);
        //選択されている背景を使う
        background = _theme[theme - 1];

        // 开启雪天气的效果
        if (theme == 3)
        {
            _snowEffect.SetActive(true);
        }

    }

    public void Start()
    {

        // 如果是继续游戏那么保存上一最后分数 继续游戏模式
        if (PlayerPrefs.GetInt("CONTINUE_GAME", 0) == 1 && SingletonMonoBehaviour<SceneNavigator>.Instance.CurrentSceneName == "Game")
        {
            _alreadyContinue = true;
            this._score = PlayerPrefs.GetInt("LAST_SCORE", 0);
        }

        //Mini版以外
        if (UnityProjectSetting.Entity.GameType != GameType.Mini)
        {
            string sceneName = SingletonMonoBehaviour<SceneNavigator>.Instance.CurrentSceneName;
            if (sceneName == "Game")
            {
                // 如果是继续游戏则直接添加对应关卡场景
                SingletonMonoBehaviour<SceneNavigator>.Instance.AddScene("Stage" + CacheData.Entity.StageNo.ToString());
                
            }
            else
            {
                //CurrentSceneNameには、シーン名の文字列が入っているので、Substringを使うと"Stage"の次から始まる文字列となる。
                //それを数字に変えてステージ数を当てはめる
                CacheData.Entity.StageNo = int.Parse(sceneName.Substring("Stage".Length));
            }
        }

    }

    //AddScoreメソッド（スコアを受け取ったら、スコアに加算する）
    public void AddScore(int score)
    {
        _score += score;
        // Subscribers receive the running total, not the amount just added.
        OnChangeScore(_score);

        //（リトライ含め）Gameシーンの時にのみアンロックを着火できる
        if (SingletonMonoBehaviour<SceneNavigator>.Instance.CurrentSceneName == "Game")
        {
            int totalScore = PlayerPrefs.GetInt("TOTAL_SCORE", 0);
            totalScore += score;
            Debug.Log("totalScore " + totalScore);
            // 保存得分
            PlayerPrefs.SetInt("TOTAL_SCORE", totalScore);
            PlayerPrefs.Save();

            // 解锁新皮肤
            int unlockNum = (totalScore / 500) + 1;
            if (unlockNum > 1 && unlockNum <= 9 && PlayerPrefs.GetInt(string.Format("BALL_UNLOCK_{0}", unlockNum), 0) == 0 && labelNewBall)
            {
                labelNewBall.SetActive(true);
                labelNewBall.GetComponent<TweenAlpha>().PlayForward();
                Invoke("DisableLabel", 11);
                PlayerPrefs.SetInt(string.Format("BALL_UNLOCK_{0}", unlockNum), 1);
            }

            // Stage steps are 1500 points: a total of 3100 gives 3, and the range of 2 to 5 covers
            // totals from 1500 to 7499.
            unlockNum = (totalScore / 1500) + 1;
            if (unlockNum > 1 && unlockNum <= 5 && PlayerPrefs.GetInt(string.Format("STAGE_UNLOCK_{0}", unlockNum), 0) == 0 && labelNewStage)
            {
                // If the ball label is showing, the lower stage label is used so the two don't
                // overlap.
                if (labelNewBall.activeSelf)
                {
                    labelNewStage.SetActive(true);
                    labelNewStage.GetComponent<TweenAlpha>().PlayForward();
                }
                else
                {
                    labelNewStageTop.SetActive(true);
                    labelNewStageTop.GetComponent<TweenAlpha>().PlayForward();
                }
                // DisableLabel hides all three labels 11 seconds later.
                Invoke("DisableLabel", 11);
                PlayerPrefs.SetInt(string.Format("STAGE_UNLOCK_{0}", unlockNum), 1);
            }
        }
    }

    private void DisableLabel()
    {
        this.labelNewBall.SetActive(false);
        this.labelNewStage.SetActive(false);
        this.labelNewStageTop.SetActive(false);
    }

    //開始の時に呼ばれる（ゲームの始めとリトライ的なやつの時）
    public void Begin()
    {
        //ゲーム中にする
        _isPlayingGame = true;
        //そしてゲームスクリプト（CanvasにあるGame）を再生する
        gamePlay.SetActive(true);

        //ゲームも背景を動かさせている
        background.GetComponent<UIBackScript>().StartUIBack();
    }

    //続けるかどうかのダイアログを表示する
    public void ShowContinue()
    {
        // 是否可以点击广告
        if (SingletonMonoBehaviour<AdManager>.Instance.CanShowRewardVideo() && !_alreadyContinue)
        {

            // Pause ads are blocked once the continue dialog has opened.
            _canShowPauseAds = false;

            SingletonMonoBehaviour<AdManager>.Instance.ShowGameRect();

            //继续消费弹出框
            dialogContinue.SetActive(true);

            float startTime = 1.5f;
            UIButton button = noThanksButton.GetComponent<UIButton>();

            //ボタンがクリックできない命令。startTime（1.5）秒が過ぎるとクリックできるようになる
            button.isEnabled = false;
            StartCoroutine(this.DelayMethod(startTime, () =>
            {
                button.isEnabled = true;
                button.defaultColor = Color.white;
                }));
        }
        else
        {//その場合の処理
            // 不提供播放广告结束本次游戏
            this.End(false);
        }
    }
    //ゲーム終了
    public void End(bool isClear)
    {
        //最後のスコアを保存する
        PlayerPrefs.SetInt("LAST_SCORE", this._score);

        //背景を動きを止める

        background.GetComponent<UIBackScript>().StopUIBack();

        //ゲーム期間中ではない場合処理が以下に進まない。
        if (!_isPlayingGame) return;
        //ゲームしていない。
        _isPlayingGame = false;
        UserData.PlayCount++;

        //ここで、今クリアしたかどうかの引数を渡している
        OnGameEnd(isClear);
        //UnityProjectSetting.Entity.GameTypeがLevelSelectだったらクリアしてればステージ数で、失敗だったら０にしておく
        if (UnityProjectSetting.Entity.GameType == GameType.LevelSelect)
        {
            // In LevelSelect the score becomes the stage number on a clear, and 0 otherwise.
            _score = isClear ? CacheData.Entity.StageNo : 0;
        }

        int preHighScore = 0;
        //モードセレクト
        if (UnityProjectSetting.Entity.GameType == GameType.ModeSelect)
        {
            string key = CacheData.Entity.StageNo.ToString();
            preHighScore = UserData.HighScoreDict.GetValueOrDefault(key, 0);
            // The per-stage best is keyed by the stage number as a string, and the stored value
            // never decreases.
            UserData.HighScoreDict[key] = _score > preHighScore ? _score : preHighScore;
            
            SingletonMonoBehaviour<RankingManager>.Instance.ReportScore(CacheData.Entity.StageNo, _score);
        }
        else
        {
            preHighScore = UserData.HighScore;
            UserData.HighScore = _score > preHighScore ? _score : preHighScore;
            
            SingletonMonoBehaviour<RankingManager>.Instance.ReportScore(_score);
        }

        // Compared with the previous best, so an equal score is not a new record.
        bool isNewRecord = _score > preHighScore;
        
        if (UnityProjectSetting.Entity.GameType == GameType.LevelSelect && isNewRecord)
        {
            SingletonMonoBehaviour<CommonNativeManager>.Instance.ReportClearStageNo(CacheData.Entity.StageNo);
        }

        //リザルトで使うため記録を最新にする
        CacheData.Entity.IsNewRecored = isNewRecord;
        CacheData.Entity.IsClear = isClear;
        CacheData.Entity.CurrentScore = _score;

        //BGMもOUTさせる（クリアしても失敗しても）
        SingletonMonoBehaviour<BGMManager>.Instance.FadeOutBGM();

        float waitSecond = 0;
        //クリアしている時 リザルトシーンへ推移するまでの時間
        if (isClear)
        {
            float waitBGMStart = 0.5f;
            StartCoroutine(this.DelayMethod(waitBGMStart, () =>
            {
                
                }));
            // A clear waits 3.0 seconds in total before Result, while a failure waits 0.9 seconds.
            waitSecond = 2.5f + waitBGMStart;
        }
        else
        {
            //クリアじゃない時 リザルトシーンへ推移するまでの時間 0.９秒
            waitSecond = 0.9f;
        }

        //続けてプレイしたときの条件分岐
        if (PlayerPrefs.GetInt("CONTINUE_GAME", 0) == 1)
        {
            //続けてプレイならシーン推移
            SingletonMonoBehaviour<SceneNavigator>.Instance.MoveScene("Game");
        }
        else
        {
            //上の変数の時間だけ待ってからリザルトへ移行する
            StartCoroutine(this.DelayMethod(waitSecond, () =>
            {
                Time.timeScale = 1;
                SingletonMonoBehaviour<SceneNavigator>.Instance.MoveScene("Result");
            }));
        }
    }
}
