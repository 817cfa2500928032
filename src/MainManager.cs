/*
 * Creates a persistent MainManager object before the first scene loads. Its Init builds child
 * objects holding the scene navigator, both audio managers, and the native, ranking, share and ad
 * managers. User data is saved after each fade-out, when the app pauses, and on quit.
 */
using UnityEngine;

public class MainManager : SingletonMonoBehaviour<MainManager>
{
    public bool showAdWhenRetry;

    //注册一个方法，在AWAKE里面创建对象
    //加个关键词，在游戏加载之前先调用这个方法
    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
    static void CreateSelf()
    {
        //创建一个空对象待挂载脚本，命名为MainManager
        new GameObject("MainManager", typeof(MainManager));
    }

    protected override void Init()
    {
        base.Init();
        //一个永久的对象
        DontDestroyOnLoad(gameObject);
        //时间刻度为1，如果时间刻度调为0则不会开启游戏，即暂停
        Time.timeScale = 1;
        //帧频率 60
        Application.targetFrameRate = 60;

        //用CreateChild方法创建对象后挂载脚本，命名为SceneNavigator
        GameObject sceneNaviGationObj = gameObject.CreateChild("SceneNavigator");
        //这个对象挂载这个脚本，加AddComponent<他>
        sceneNaviGationObj.AddComponent<SceneNavigator>();
        //用CreateChild方法创建对象后挂载脚本，命名为AudioManager
        GameObject audioManagerObj = gameObject.CreateChild("AudioManager");

        //加载BGMManager脚本和
        audioManagerObj.AddComponent<BGMManager>();
        //加载SEManager脚本
        audioManagerObj.AddComponent<SEManager>();
        //加载CommonNativeManager脚本
        GameObject socialManagerObj = gameObject.CreateChild("NativeManager");
        socialManagerObj.AddComponent<CommonNativeManager>();
        socialManagerObj.AddComponent<RankingManager>();
        socialManagerObj.AddComponent<ShareManager>();
         socialManagerObj.AddComponent<AdManager>();

        //フェードアウトが終わったときにユーザーデータを保存する
        SingletonMonoBehaviour<SceneNavigator>.Instance.OnFinishedFadeOut += UserData.Save;
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        // Saves only when the app goes into pause, not when it resumes.
        if (pauseStatus)
        {
            UserData.Save();
        }
    }

    private void OnApplicationQuit()
    {
        UserData.Save();
    }
}
