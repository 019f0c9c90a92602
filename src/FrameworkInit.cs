/*
 * Startup object that persists across scene loads. Awake exposes the instance, queries the native
 * ad state and a standard clock, and keeps the object alive. Start caps the frame rate, clears the
 * screen and starts a native ad, then runs init, which loads the start scene and launches two
 * endless coroutines. nowTime is shared game time: GetStandardTime resets it on Awake and on each
 * regained focus, and logicNoTouch advances it one second per loop in between.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class FrameworkInit : MonoBehaviour {
    public static FrameworkInit instance;

    /// <summary>
    /// Java class whose static GetAdState and GetStandardTime methods are called through
    /// AndroidJavaClass on non-editor platforms.
    /// </summary>
    public static string JAVA_CLASS = "tr.common.TRActivity";

    public LoadLevel.SceneName startScene = LoadLevel.SceneName.Lobby;
    public bool isDebug = true;
    public bool isUseSdk = true;
    [Header("是否为Google版本")]
    public bool isGoogleVersion = false;

    public   Material mat_grey;
    public   Material mat_spine;


    [Space(10)]
    public static bool isAdMode = false; //是否被封锁
    public static DateTime nowTime = new DateTime();
    public const int needCountUnlock = 50;


    //子游戏解锁状态
    public bool[] isUnlockShop;

    [Range(0, 10), Header("测试用游戏速度")]
    public int timeScale = 1;


    [Header("测试用双语用,0中文,其他英文")]
    public int gameLanguage;


    public bool isPaySuccess;
    public bool isUnlockAllLevel;
    [Header("解锁所有店铺")]
    public  bool isUnlockAllShop;
    [Header("是否显示引导")]
    public bool isShowGuide;
    [Header("跳过第一段引导")]
    public bool isSkipGuide1;
    [Header("所有任务全部完成")]
    public bool isMissionAllDone;
    //检测到时间有问题
    [HideInInspector]
    public bool isShowCookedTime = false;

    public GameObject soundController;

    void Awake()
    {
        instance = this;

        if (isDebug)
        {
            Debug.unityLogger.logEnabled = true;
        }

        GetAdState();
        GetStandardTime();
        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
        Application.targetFrameRate = 60; //刷新率
        GL.Clear(false, true, Color.black);    //清屏，防止第一次进入Loading画面时还会显示截图，带来不好的游戏体验

        //启动自定义原生广告
        TRPlatform.ShowStartCustomNativeAd(); 

        init();
    }

    void init()
    {
        Input.multiTouchEnabled = false;
        LoadLevel.loadSceneLoadingHUD(startScene.ToString());

        
        // Ratios against a 1334 by 750 reference layout; a screen 2668 pixels wide gives
        // screenScaleWidth 2.
        screenScaleWidth = Screen.width / 1334f;
        screenScaleHeight = Screen.height / 750f;

        StartCoroutine(timeCountTask());

        #region 调试条件代码
        if (isDebug)
        {
            Time.timeScale = timeScale;
        }
        #endregion
        //一定时间无响应弹出广告

        StartCoroutine(logicNoTouch());
    }

    /// <summary>
    /// Counts seconds in which the string form of EventSystem.current stays the same; the snapshot
    /// is taken before each one-second wait and compared after it.
    /// </summary>
    IEnumerator logicNoTouch()
    {
        int countTime = 0;
        string tempS = String.Empty;
        while (true)
        {
            tempS = EventSystem.current.ToString();
            yield return new WaitForSeconds(1f);
            countTime++;
            // A changed snapshot, or no live lobby (LobbyControl.instance converts to false),
            // resets the count, so the interstitial only appears after 30 idle seconds in the
            // lobby, and counting then restarts.
            if (!tempS.Equals(EventSystem.current.ToString()) || LobbyControl.instance == false)
            {
                countTime = 0;
            }
            if (countTime >= 30)
            {

                SdkContorl.ShowInterstitial(ADPlatform.PAGE_NOACTION);
                countTime = 0;
            }
            //时间+1s
            nowTime = nowTime.AddSeconds(1);
        }
    }

    /**
     * 清理子节点
     * 
     */
    public   static void cleanChilds(ref Transform  parent)
    {
        // Walks from the last child down to index 0 so that removing a child with DestroyImmediate
        // never shifts an index still to be visited; three children go at 2, 1, then 0.
        for (int i = parent.childCount; i > 0; i--)
        {
            DestroyImmediate(parent.GetChild(i - 1).gameObject);
        }
    }


    IEnumerator timeCountTask()
    {
        while (LobbyControl.instance == false)
        {
            yield return new WaitForSeconds(1f);
        }
        // Only year, month and day are kept, so TotalDays is a whole number of calendar days: last
        // login on the 3rd and now the 5th gives 2 and the first branch; the 4th gives 1 and only
        // the second call; the same day gives 0 and neither.
        var ymd_login = new System.DateTime(GameBean.loginGameTime.Year, GameBean.loginGameTime.Month, GameBean.loginGameTime.Day);
        var ymd_now = new System.DateTime(nowTime.Year, nowTime.Month, nowTime.Day);
        TimeSpan ts = ymd_now.Subtract(ymd_login);
        if (ts.TotalDays > 1)
        {
            TaskShop.updateAchievementTask("task_81", 0);
            TaskShop.updateAchievementTask("task_81", 1, false);
        }
        else if (ts.TotalDays > 0)
        {
            TaskShop.updateAchievementTask("task_81", 1, false);
        }
        GameBean.loginGameTime = nowTime;
        GameBean.saveLoginGameTime();
        TaskShop.updateAchievementTask("task_82", 0);


        //logic
        while (true)
        {
            // WaitForSeconds uses scaled time, so the debug timeScale set in init shortens this
            // hourly interval.
            yield return new WaitForSeconds(3600);
            TaskShop.updateAchievementTask("task_82", 1, false);
        }
    }

    /**
     * 获取是不是被封锁了
     * 
     */
    public static void GetAdState()
    {
        if (isPhonePlatform())
        {
            AndroidJavaClass ajc = new AndroidJavaClass(JAVA_CLASS);
            ajc.CallStatic("GetAdState");//调用方法等于unity3D调用android的函数
        }
    }

    public void onAdMod(string state)
    {
        // Only "1" sets the flag; any other integer clears it, and int.Parse throws on text that
        // is not an integer.
        if (int.Parse(state) == 1)
        {
            isAdMode = true;
        }
        else
        {
            isAdMode = false;
        }
    }

    /**
     * 获取标准时间
     * 
     */
    public   static void GetStandardTime()
    {
        nowTime = new DateTime();
        if (isPhonePlatform())
        {
            AndroidJavaClass ajc = new AndroidJavaClass(JAVA_CLASS);
            long dateLong = ajc.CallStatic<long>("GetStandardTime");//调用方法等于unity3D调用android的函数
            if (dateLong == 0)
            {
                nowTime = DateTime.Now;
            }
            else {
                // Reads dateLong as milliseconds after the Unix epoch, which ToLocalTime treats as
                // UTC and shifts to local time; 86400000 gives exactly one day after that local
                // epoch.
                nowTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)).AddMilliseconds(dateLong);
            }
        }
        else
        {
            nowTime = DateTime.Now;
        }

    }

    /**
     * 是否是手机平台
     *
     */
    public static bool isPhonePlatform()
    {
        // True everywhere except the macOS and Windows editors, so standalone players also take
        // the Java path.
        return Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.WindowsEditor;
    }

    void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            GetStandardTime();
        }
    }
    /// <summary>
    /// 屏幕比例缩放(横竖)
    /// </summary>
    public   static float screenScaleWidth;
    public   static float screenScaleHeight;
}
