/*
 * Runs a timed activity made of six three-day windows. On Start it loads the reward table, the
 * level data and the shop list from text assets, restores saved progress from PlayerPrefs, and
 * maps the current time to a day index with setActivityDate. Each new day index picks a chapter
 * from the player's unlocked shops through initProgress and resets the level to 0. While the
 * activity is open, a coroutine recomputes the remaining times every second and publishes them
 * through the static updateActivityTime delegate; when a window expires it closes the panels and
 * advances the day. The UI methods draw the level platforms, start the chosen chapter's scene, and
 * grant the chapter's rewards once per day, tracked through awardeState.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using DG.Tweening;
using Spine.Unity;

public class ActivityMananger : MonoBehaviour
{
    public static ActivityMananger instance;
    public static bool isAutoShowActivityPanel = false;
    public static bool isAutoShowActivityLibaoPanel = false;
    public delegate void _FuncWithNoArgs();
    /// <summary>
    /// Invoked once per second by cutActivityTime after the times are recomputed; subscribers add
    /// their handlers on start and remove them on destroy.
    /// </summary>
    public static _FuncWithNoArgs updateActivityTime;
    public static int gameHudState = 0;
    public static bool isAutoOpenActivityChongci = false;
    public static DateTime challenge_time;//玩家点击挑战的时间
    public static bool isPlayActivityMode = false;//当前游戏是未处于周年庆模式
    public static string[] str_targetTipe = new string[]{
        "并且在本关中\n满足所有客人所有需求",
        "并且在本关中\n没有客人愤怒离场",
        "并且在本关中\n不煮糊任意一个食物",
        "并且在营业时间为0时\n接待完所有客人"};
    /// <summary>
    /// 0 means closed, 1 running, and 2 ended after the last window expired. Start launches the
    /// timer only at 1, and closeActivity skips its click sound at 2.
    /// </summary>
    public static int isOpenActivity = 0;//标注是否开启活动
    public static int progress_chapter = 0;
    public static int progress_level = 0;
    /// <summary>
    /// Ranges from 0 to 5, one value per window in setActivityDate, and indexes awardeState.
    /// </summary>
    public static int progress_index = 0;//区分天数的主键
    /// <summary>
    /// With getAwardeState, 0 shows the start button, 1 shows the claim button, and any other value
    /// shows neither; getAwarde writes 2. The array is persisted as JSON under prefs_awardeState.
    /// </summary>
    public static int[] awardeState = new int[6] { 0,0,0,0,0,0};//每天领取能量瓶的状态（0//1//2//）
    private static readonly string prefs_awardeState = "awardeState_cj";
    private static readonly string prefs_progress_index = "progress_index_cj";
    private static readonly string prefs_progress_chapter = "progress_chapter_cj";
    private static readonly string prefs_progress_level = "progress_level_cj";
    /// <summary>
    /// These public keys are read and written by the sign-in and gift-pack managers.
    /// </summary>
    public static readonly string prefs_signDay = "signDay_cj";
    public static readonly string prefs_isSignToDay = "isSignToDay_cj";
    public static readonly string prefs_signTime = "signTime_cj";
    public static readonly string prefs_isInitLibao = "isInitLibao_cj";
    public static readonly string prefs_isBuyLibao = "isBuyLibao_cj";
    public TextAsset ta_activityGameBean;
    public TextAsset ta_levelData;
    public TextAsset ta_activityAwarde;

    public static ShopBean[] activity_shopBean;
    public static TimeSpan activityTime;//周年庆剩余时间
    public static TimeSpan activityEndTime;//周年庆全部关卡总剩余时间
    public static TimeSpan activityLibaoEndTime;//周年庆礼包剩余时间

    /// <summary>
    /// Rows of the reward table. getAwarde indexes them by progress_chapter, and the three arrays
    /// of a row share positions.
    /// </summary>
    public static int[][] rewardsType;//每个阶段奖励的物品类型
    public static int[][] rewardsValue;//每个阶段奖励的物品标签
    public static int[][] rewardsNum;//每个阶段奖励的物品数量

    public GameObject p_activity;
    public GameObject p_activityLevelInfor;
    public GameObject b_start;
    public GameObject b_getAwarde;
    public GameObject[] pb_shopList;
    public GameObject[] i_pointTaizi;
    public Transform trans_pointShop;
    public Transform i_arrow;

    public Text t_time;
    public Text t_shopName;
    public Text t_levelName;
    public Text t_targetValue;//关卡目标
    public Text t_targetTips;//关卡目标说明

    public SkeletonGraphic[] spine_levelList;
    #region　此活动的开始结束日期
    /// <summary>
    /// Each window runs from the previous end (inclusive) to the next end (exclusive), three days
    /// each. setActivityDate maps the windows to progress_index 0 to 5, and day3End also ends the
    /// gift-pack countdown.
    /// </summary>
    private DateTime startday = new DateTime(2019, 1, 25);
    private DateTime day1End = new DateTime(2019, 1, 28);
    private DateTime day2End = new DateTime(2019, 1, 31);
    private DateTime day3End = new DateTime(2019, 2, 3);
    private DateTime day4End = new DateTime(2019, 2, 6);
    private DateTime day5End = new DateTime(2019, 2, 9);
    private DateTime day6End = new DateTime(2019, 2, 12);
    #endregion

    private string shopName = "本次挑战店铺：x";

    public int debug_chapter = 0;//debug模式下触发的开始游戏关卡
    public int debug_level = 0;
    public GameObject b_start_debug;//debug模式下开始游戏的按钮

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        // Data must load before the timer starts, because the timer reads progress_index as set
        // here.
        loadActivityData();
        init();

        // Outside every window the timer never runs, so all remaining-time fields stay at zero.
        if (isOpenActivity == 1)
            StartCoroutine(cutActivityTime());
    }

    #region 关卡数据
    public static LevelData levelData { get; set; }
    #endregion

    /// <summary>
    /// Loads the tables and saved progress, then forces the activity open and lets setActivityDate
    /// close it if the time falls outside all windows. An empty shop JSON returns before progress
    /// is restored or the flag is set, so Start then starts no timer.
    /// </summary>
    private void loadActivityData()
    {
        loadAwardeData();//读取奖励数据表
        levelData = new LevelData(ta_levelData.text);//读取关卡数据表
        if (string.IsNullOrEmpty(ta_activityGameBean.text))
        {
            Debug.LogError("ta_activityGameBean.text为Null!!!");
            return;
        }
        activity_shopBean = JsonMapper.ToObject<ShopBean[]>(ta_activityGameBean.text);
        for (int i = 0; i < activity_shopBean.Length; i++)
        {
            activity_shopBean[i].setData();
        }
        progress_index = PlayerPrefs.GetInt(prefs_progress_index, 0);
        progress_chapter = PlayerPrefs.GetInt(prefs_progress_chapter, 0);
        progress_level = PlayerPrefs.GetInt(prefs_progress_level, 0);

        // The fallback is six zeros serialised as JSON, so a first run starts with every day
        // unclaimed.
        awardeState = JsonMapper.ToObject<int[]>(PlayerPrefs.GetString(prefs_awardeState, JsonMapper.ToJson(new int[6] { 0,0,0,0,0,0})));
        // Set before setActivityDate, so only its outside-all-windows branch turns the activity
        // off.
        isOpenActivity = 1;
        setActivityDate();
        if (isOpenActivity == 1)
        {
            isAutoShowActivityPanel = true;
            isAutoShowActivityLibaoPanel = true;
        }
        b_start_debug.SetActive(FrameworkInit.instance.isDebug);
    }

    public static void saveActivityData()
    {
        PlayerPrefs.SetString(prefs_awardeState, JsonMapper.ToJson(awardeState));
        PlayerPrefs.SetInt(prefs_progress_index, progress_index);
        PlayerPrefs.SetInt(prefs_progress_chapter, progress_chapter);
        PlayerPrefs.SetInt(prefs_progress_level, progress_level);
    }

    /// <summary>
    /// When the window's index differs from the saved one, initProgress picks a new chapter and
    /// restarts at level 0. The same index leaves saved progress alone, so a restart within a
    /// window keeps the player's level. Outside every window it only sets isOpenActivity to 0.
    /// cutActivityTime also calls it when a window ends in the lobby.
    /// </summary>
    public void setActivityDate()
    {
        DateTime _now = FrameworkInit.nowTime;
        if (_now >= startday && _now < day1End)
        {
            if (progress_index != 0)
            {
                progress_index = 0;
                initProgress();
            }
        }
        else if (_now >= day1End && _now < day2End)
        {
            if (progress_index != 1)
            {
                progress_index = 1;
                initProgress();
            }
        }
        else if (_now >= day2End && _now < day3End)
        {
            if(progress_index != 2)
            {
                progress_index = 2;
                initProgress();
            }
        }
        else if (_now >= day3End && _now < day4End)
        {
            if (progress_index != 3)
            {
                progress_index = 3;
                initProgress();
            }
        }
        else if (_now >= day4End && _now < day5End)
        {
            if (progress_index != 4)
            {
                progress_index = 4;
                initProgress();
            }
        }
        else if (_now >= day5End && _now < day6End)
        {
            if (progress_index != 5)
            {
                progress_index = 5;
                initProgress();
            }
        }
        else
        {
            isOpenActivity = 0;
        }
    }

    //根据章节任务的通关数推算可打的关卡//每天的架子不一样用progress_index计算所以不会出错
    private void initProgress()
    {
        // Counts unlocked shops (shopState 1) in array order until progress_index + 1 have been
        // seen; the last one counted becomes the chapter. Example: states [1,1,0,1] with index 2
        // count shops 0, 1 and 3, giving chapter 3. With too few unlocked shops the while loop
        // rescans from the start, so [1,1] with index 2 counts 0, 1, then 0 again, giving chapter
        // 0. The break leaves only the for loop, and the while condition then ends the scan.
        int k = 0;
        int chapter = 0;
        while (k <= progress_index)
        {
            for (int j = 0; j < GameBean.shopBeans.Length; j++)
            {
                if (GameBean.shopBeans[j].shopState == 1)
                {
                    k++;
                    chapter = j;
                    if (k > progress_index) break;
                }
            }
        }
        progress_chapter = chapter;
        // Each new day starts at the chapter's first level, and the new values are saved at once.
        progress_level = 0;

        saveActivityData();
    }
    #region 读取奖励表
    /// <summary>
    /// Splits the text into rows, skips the first row, and reads three tab-separated columns per
    /// row: types, values and counts, each a comma-separated list. Row i+1 of the text becomes
    /// index i. Example: columns 0,2 then 0,0 then 100,1 give types [0,2], values [0,0] and counts
    /// [100,1]. The inner loop runs over the type list's length, so the other two lists need at
    /// least as many entries, and int.Parse throws on non-numeric fields.
    /// </summary>
    private void loadAwardeData()
    {
        string[] text = MyTools.splitTxt(ta_activityAwarde.text);
        rewardsType = new int[text.Length - 1][];
        rewardsValue = new int[text.Length - 1][];
        rewardsNum = new int[text.Length - 1][];
        for (int i = 0; i < text.Length-1; i++)
        {
            string[] strs = text[i + 1].Split('\t');
            string[] _rewardsType = strs[0].Split(',');
            string[] _rewardsValue = strs[1].Split(',');
            string[] _rewardsNum = strs[2].Split(',');
            rewardsType[i] = new int[_rewardsType.Length];
            rewardsValue[i] = new int[_rewardsValue.Length];
            rewardsNum[i] = new int[_rewardsNum.Length];
            for (int j = 0; j < _rewardsType.Length; j++)
            {
                rewardsType[i][j] = int.Parse(_rewardsType[j]);
                rewardsValue[i][j] = int.Parse(_rewardsValue[j]);
                rewardsNum[i][j] = int.Parse(_rewardsNum[j]);
            }
        }
    }
    #endregion
    #region 更新活动剩余时间
    /// <summary>
    /// Set by cutActivityTime only. It is true on every tick after the current window has ended,
    /// until setActivityDate moves to the next window.
    /// </summary>
    public static bool isEndThisChapter;//判断活动已经打的关卡是否打完
    /// <summary>
    /// Ticks once per second. activityTime counts down to the end of the current window,
    /// activityEndTime to the end of the last window, and activityLibaoEndTime to the end of the
    /// third window.
    /// </summary>
    private IEnumerator cutActivityTime()
    {
        while (true)
        {
            DateTime _now = FrameworkInit.nowTime;
            switch (progress_index)
            {
                case 0:
                    activityTime = day1End - _now;
                    break;
                case 1:
                    activityTime = day2End - _now;
                    break;
                case 2:
                    activityTime = day3End - _now;
                    break;
                case 3:
                    activityTime = day4End - _now;
                    break;
                case 4:
                    activityTime = day5End - _now;
                    break;
                case 5:
                    activityTime = day6End - _now;
                    break;
            }
            activityEndTime = day6End - _now;
            activityLibaoEndTime = day3End - _now;
            if (activityTime.TotalSeconds < 0)
            {
                // On the last day the activity is marked ended first, so the automatic closes
                // below play no click sound.
                if(progress_index >= 5)
                {
                    isOpenActivity = 2;
                    StopAllCoroutines();
                }
                // Closing with false keeps closeActivity from opening the chongci panel, and lets
                // closeActivityLevelInfor return to the lobby when gameHudState is 1.
                if (p_activity.activeSelf)
                    closeActivity(false);
                if (p_activityLevelInfor.activeSelf)
                    closeActivityLevelInfor(false);
                // The day index only advances while a lobby exists; elsewhere each tick keeps
                // reporting the window as ended.
                if(LobbyControl.instance)
                {
                    setActivityDate();
                }
                isEndThisChapter = true;
            }
            else
                isEndThisChapter = false;
            if (updateActivityTime != null)
                updateActivityTime();
            // Hours come from TotalHours, so they are not capped at 24: 1 day, 2 hours and 5
            // minutes shows 26 and 05.
            t_time.text = ((int)activityTime.TotalHours).ToString("00") + "小时" + activityTime.Minutes.ToString("00") + "分钟";
            yield return new WaitForSeconds(1);
        }
    }
    #endregion

    /// <summary>
    /// Hides both panels and gives the platforms the skins level1, level2 and so on, by position.
    /// </summary>
    private void init()
    {
        p_activity.SetActive(false);
        p_activityLevelInfor.SetActive(false);
        for (int i = 0; i < spine_levelList.Length; i++)
        {
            spine_levelList[i].initialSkinName = "level" + (i + 1);
        }
    }

    #region 挑战店铺界面关闭打卡界面
    /// <summary>
    /// Platforms before progress_level are drawn as done and raised, the current one plays select
    /// with the arrow over it, and later ones stay idle and low. Example: progress_level 2 marks
    /// platforms 0 and 1 done, selects 2, and leaves later ones idle. i_pointTaizi needs at least
    /// as many entries as spine_levelList.
    /// </summary>
    public void showActivity()
    {
        MusicControl.instance.playSound(MusicControl.soundName.ui_click);
        p_activity.SetActive(true);
        // Replaces the x placeholder with the first name in the chapter's shop data.
        t_shopName.text = shopName.Replace("x", GameData.shopDataList[progress_chapter].name[0]);
        i_arrow.gameObject.SetActive(false);
        for (int i = 0; i < spine_levelList.Length; i++)
        {
            i_pointTaizi[i].SetActive(false);
            Transform trans_taizi = spine_levelList[i].transform;
            trans_taizi.localPosition = new Vector3(trans_taizi.localPosition.x, -16f, 0f);
            if (progress_level == i)
            {
                spine_levelList[i].AnimationState.SetAnimation(0, "select", true);
                i_arrow.localPosition = new Vector3(i_pointTaizi[i].transform.localPosition.x, i_arrow.localPosition.y, 0f);
                i_arrow.gameObject.SetActive(true);
            }
            else if (progress_level < i)
            {
                spine_levelList[i].AnimationState.SetAnimation(0, "idle1", true);
            }
            else if (progress_level > i)
            {
                spine_levelList[i].AnimationState.SetAnimation(0, "idle2", true);
                i_pointTaizi[i].SetActive(true);
                trans_taizi.localPosition = new Vector3(trans_taizi.localPosition.x, -7.5f, 0f);
            }
        }
        // A fresh shop prefab is added on every open; closeActivity and startGame remove it with
        // cleanChilds.
        GameObject go = Instantiate(pb_shopList[progress_chapter]);
        go.transform.SetParent(trans_pointShop);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;

        b_start.SetActive(false);
        b_getAwarde.SetActive(false);
        // In state 2 (already claimed) both buttons stay hidden.
        if (getAwardeState() == 0)
        {
            b_start.SetActive(true);
        }
        else if (getAwardeState() == 1)
        {
            b_getAwarde.SetActive(true);
        }
    }

    /// <summary>
    /// A false isButtonClose comes from the timer. isAutoOpenActivityChongci starts false, so the
    /// first close never opens the chongci panel; after any close it is true, and later button
    /// closes open that panel.
    /// </summary>
    public void closeActivity(bool isButtonClose = true)
    {
        if (isOpenActivity != 2)
        {
            MusicControl.instance.playSound(MusicControl.soundName.ui_clickClose);
        }
        FrameworkInit.cleanChilds(ref trans_pointShop);
        p_activity.SetActive(false);
        if(isAutoOpenActivityChongci&&isButtonClose)
        {
            ActivityChongciManager.instance.showChongci();
        }
        isAutoOpenActivityChongci = true;
    }
    #endregion
    #region 关卡界面
    public void showActivityLevelInfor()
    {
        isPlayActivityMode = true;
        // levelData is laid out as five levels per chapter, so chapter 2, level 3 reads entry 13.
        int key = progress_chapter * 5 + progress_level;
        string str = t_levelName.GetComponent<MyTextLanguageExtension>().getStr();
        // The localized name's x placeholder receives the 1-based level number.
        t_levelName.text = str.Replace("x", (progress_level + 1) + "");
        t_targetValue.text = "目标：" + levelData.targetGolds[key];
        // -1 means no extra condition; any other value indexes the four tip strings, 0 to 3.
        if (levelData.targetType[key] != -1)
        {
            t_targetTips.gameObject.SetActive(true);
            t_targetTips.text = str_targetTipe[levelData.targetType[key]];
        }
        else
        {
            t_targetTips.gameObject.SetActive(false);
        }
        MusicControl.instance.playSound(MusicControl.soundName.ui_click);
        PropManager.selectPropList = new bool[] { false, false, false };
        p_activityLevelInfor.SetActive(true);
    }

    /// <summary>
    /// A button close leaves activity mode. A timer close keeps the mode flag and, when
    /// gameHudState is 1, resets the time scale to 1 and loads the lobby.
    /// </summary>
    public void closeActivityLevelInfor(bool isButton)
    {
        p_activityLevelInfor.SetActive(false);
        if (isButton)
        {
            isPlayActivityMode = false;
            MusicControl.instance.playSound(MusicControl.soundName.ui_clickClose);
        }
        else
        {
            if (gameHudState == 1)
            {
                Time.timeScale = 1;
                LoadLevel.loadSceneLoadingHUD(LoadLevel.SceneName.Lobby.ToString(), null);
            }
        }
    }

    /// <summary>
    /// Loads the scene named Game plus the 1-based chapter, together with the GameHUD scene, and
    /// records the challenge start with the device clock.
    /// </summary>
    public void startGame()
    {
        MarketControl.instance.p_ui.SetActive(false);
        MusicControl.instance.playSound(MusicControl.soundName.ui_click);
        //开始挑战摇杆界面
        GameBean.select_chapter = progress_chapter;
        LoadLevel.loadSceneLoadingHUD(LoadLevel.SceneName.Game.ToString() + (progress_chapter + 1), LoadLevel.SceneName.GameHUD.ToString());
        p_activity.SetActive(false);
        p_activityLevelInfor.SetActive(false);
        challenge_time = DateTime.Now;
        FrameworkInit.cleanChilds(ref trans_pointShop);
    }
    #endregion
    #region 领取奖杯
    /// <summary>
    /// Both accessors touch only the slot for the current day index.
    /// </summary>
    public static int getAwardeState()
    {
        return awardeState[progress_index];
    }

    public static void setAwardeState(int state)
    {
        awardeState[progress_index] = state;
    }

    /// <summary>
    /// Marks today's reward claimed before granting it. Type 0 adds gold, 1 adds gems, and 2 to 4
    /// add to the three prop counters; other types are only shown. Example: types [0,2] with counts
    /// [100,1] add 100 gold and one of prop 0. Activity data and player data are both saved
    /// afterwards.
    /// </summary>
    public void getAwarde()
    {
        MusicControl.instance.playSound(MusicControl.soundName.ui_click);
        setAwardeState(2);
        // Rewards are read by chapter, not by day index; each entry is passed on as {type, value,
        // count}, and count is what gets added to the player.
        int[][] getRes = new int[rewardsType[progress_chapter].Length][];
        for (int i = 0; i < rewardsType[progress_chapter].Length; i++)
        {
            getRes[i] = new int[] { 0, 0, 0 };
            getRes[i][0] = rewardsType[progress_chapter][i];
            getRes[i][1] = rewardsValue[progress_chapter][i];
            getRes[i][2] = rewardsNum[progress_chapter][i];
            switch (rewardsType[progress_chapter][i])
            {
                case 0:
                    GameBean.addPlayerGolds(rewardsNum[progress_chapter][i], false);
                    break;
                case 1:
                    GameBean.addPlayerGems(rewardsNum[progress_chapter][i], false);
                    break;
                case 2:
                    GameBean.playerProp[0] += rewardsNum[progress_chapter][i];
                    break;
                case 3:
                    GameBean.playerProp[1] += rewardsNum[progress_chapter][i];
                    break;
                case 4:
                    GameBean.playerProp[2] += rewardsNum[progress_chapter][i];
                    break;
            }
        }

        GetResControl.instance.setData(getRes);

        b_start.SetActive(false);
        b_getAwarde.SetActive(false);
        saveActivityData();
        GameBean.savePlayerData();
    }
    #endregion

    /// <summary>
    /// Starts the chapter and level set in the inspector. These replace progress_chapter and
    /// progress_level in memory, so the next saveActivityData call writes them.
    /// </summary>
    public void debugStartGame()
    {
        MarketControl.instance.p_ui.SetActive(false);
        MusicControl.instance.playSound(MusicControl.soundName.ui_click);
        GameBean.select_chapter = debug_chapter;
        GameBean.select_level = debug_level;
        progress_chapter = debug_chapter;
        progress_level = debug_level;
        //开始挑战摇杆界面
        LoadLevel.loadSceneLoadingHUD(LoadLevel.SceneName.Game.ToString() + (progress_chapter + 1), LoadLevel.SceneName.GameHUD.ToString());
        p_activity.SetActive(false);
        p_activityLevelInfor.SetActive(false);
    }
}
