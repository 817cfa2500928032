/*
 * Spawns the scrolling background. Awake shows the clouds and builds five mountain pairs at
 * factors from 0 to 0.8. Update then spawns another pair about once a second on the title screen,
 * or in other modes only while a game is running and not over. Each pair is two instances of
 * mountainPrefab under this transform, set up through DynamicBack.Init. StopUIBack freezes every
 * DynamicBack child and the cloud tweeners, while StartUIBack only reactivates the clouds.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIBackScript : MonoBehaviour
{
    public GameObject mountainPrefab; //管理对象
    public int NumOfMountain; //初始山的数量（只用于Game场景）

    //Cloud
    public GameObject cloud1;
    public GameObject cloud2;

    private float timeCount;
    private List<DynamicBack> listDynamicBacks;// 保存后台生成的动态物品对象,包含山，树，薄雾，障碍等，

    void Awake()
    {
        InitCloud();
        // Starts at 1 so that the first counting Update spawns a pair immediately.
        timeCount = 1;
        //DynamicBack对象的集合
        listDynamicBacks = new List<DynamicBack>();
        for (var i = 0; i < 5; i++) // 初始化,创建5个
        {
            // Factors of 0, 0.2, 0.4, 0.6 and 0.8 stagger the initial pairs.
            CreateGamePlayMountain(0.2f * i);
        }
    }
    void Start()
    {
      
    }

    void Update()
    {
        // A time scale of 0 pauses spawning and leaves timeCount as it is.
        if (Time.timeScale == 0)
        {
            return;
        }
        // Outside the title, the timer advances only while playing and not over.
        if (GameManager.Instance.playMode != GameManager.PlayMode.PlayModeTitle) //非主页时
        {
            if (GameManager.Instance.IsPlayingGame && !GamePlayScript.Instance.isOver) //非GameOver
            {
                timeCount += Time.deltaTime;
                if(timeCount >= 1.0f) //每差不多1秒会生成一个山上的树
                {
                    CreateMountain(0);
                }
            }
        }
        else
        {
            //Title
            timeCount += Time.deltaTime;
            if (timeCount >= 1.0f)
            {
                CreateMountain(0);
            }
        }
    }

    private void CreateMountain(float factor)
    {
        // Resetting here keeps spawns about one second apart.
        timeCount = 0;
        var previousSideLeft = false;

        for (var i = 0; i < 2; i++) //两碍，一边山的树，一边背景的树
        {
            float side = i % 1;

            var mountainObj = Instantiate(mountainPrefab, Vector3.zero, Quaternion.identity);
            mountainObj.transform.SetParent(transform);

            var dynamicBack = mountainObj.GetComponent<DynamicBack>();

            // The first instance gets previousSideLeft as false and the second as true.
            dynamicBack.Init(factor, previousSideLeft, side,false);
            previousSideLeft = true;

        }
    }

    private void CreateGamePlayMountain(float factor)
    {
        timeCount = 0;
        var previousSideLeft = false;
        for (var i = 0; i < 2; i++)
        {
         
            float side = i % 1;
            var mountainObj = Instantiate(mountainPrefab, Vector3.zero, Quaternion.identity);
            mountainObj.transform.SetParent(transform);

            var dynamicBack = mountainObj.GetComponent<DynamicBack>();

            // Unlike CreateMountain, this passes true as the last Init argument and, outside the
            // title, keeps each instance in listDynamicBacks.
            dynamicBack.Init(factor, previousSideLeft, side, true);
            previousSideLeft = true;
            if (GameManager.Instance.playMode != GameManager.PlayMode.PlayModeTitle)//非主页时
            {
                listDynamicBacks.Add(dynamicBack);
            }
        }
    }
    //InitCloud//初始化云，如果有就显示
    private void InitCloud()
    {
        if (cloud1)
        {
            cloud1.SetActive(true);
        }
        if (cloud2)
        {
            cloud2.SetActive(true);
        }
    }

    public void StartUIBack()
    {
        if (cloud1)
        {
            cloud1.SetActive(true);//开始为真
        }
        if (cloud2)
        {
            cloud2.SetActive(true);//开始为真
        }
    }

    public void StopUIBack()
    {
        // Collects the DynamicBack components below this object, covering both the initial and the
        // spawned pairs.
        DynamicBack[] dynamicBacks = transform.GetComponentsInChildren<DynamicBack>();
        foreach (DynamicBack dynamicBack in dynamicBacks)
        {
            dynamicBack.enabled = false;
            dynamicBack.StopTween();
        }
        if (cloud1)
        {
            UITweener uITweener = cloud1.GetComponent<UITweener>();
            // Disabling the tweener stops the cloud animation.
            uITweener.enabled = false;
        }
        if (cloud2)
        {
            UITweener uITweener = cloud2.GetComponent<UITweener>();
            uITweener.enabled = false;
        }
    }
}
