/*
 * Static store of the player's progress, currencies, sign-in, ad, wheel and Libao states,
 * persisted to PlayerPrefs with DateTime values kept as tick strings. Awake builds one ShopBean
 * per GameData.instance.shopUpgradeList entry and then calls readGameSave. readGameSave loads
 * every key and applies new-day resets by comparing calendar dates. It also merges the saved shop
 * JSON with the current shop list and opens or closes the Tehui window. Mutators such as
 * addPlayerGolds, addPlayerGems and addPlayerExp change the statics, refresh MarketControl, report
 * to TaskShop and save. Awake needs FrameworkInit.instance, GameData.instance and
 * MarketControl.instance to exist already.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
using LitJson;

public class GameBean : MonoBehaviour {

    public static int isShare { get; set; }
    //广告cd时间间隔
    public static DateTime adCdTime { get; set; }


    /// <summary>
    /// Does nothing until shopBeans[0].getOpenProgress() reaches 10. With state 0 it clears
    /// isBuytehuiItem and checks the weekday to open a window; with state 1 it closes the window
    /// once tehuiLibaoTime has passed.
    /// </summary>
    public static void logicTehuiTime()
    {
        if (shopBeans[0].getOpenProgress() < 10)
        {
            return;
        }
        if (showTehuiLibaoState == 0)
        {
            // This runs on every call while the state is 0, so purchase flags loaded in
            // readGameSave are dropped whenever no window is open.
            isBuytehuiItem = new int[5];
            switch (DateTime.Now.DayOfWeek)
            {
                case DayOfWeek.Tuesday:
                    // Tuesday opens from 10:00 until the hour turns 22.
                    if (DateTime.Now.Hour >= 10)
                    {
                        if (DateTime.Now.Hour < 22)
                        {
                            showTehuiLibaoState = 1;
                            // Adding (21 - hour) hours and then (60 - minute) minutes lands on
                            // 22:00 plus the current seconds: Tuesday 14:25 becomes 21:25 and then
                            // 22:00.
                            tehuiLibaoTime = DateTime.Now.AddHours(21 - DateTime.Now.Hour);
                            tehuiLibaoTime = tehuiLibaoTime.AddMinutes(60 - DateTime.Now.Minute);
                        }
                    }
                    break;
                case DayOfWeek.Saturday:
                case DayOfWeek.Sunday:
                    if (DateTime.Now.DayOfWeek == DayOfWeek.Saturday)
                    {
                        if (DateTime.Now.Hour >= 10)
                        {
                            if (DateTime.Now.Hour <= 24)
                            {
                                showTehuiLibaoState = 1;
                                // Ends at Sunday 22:00: Saturday 15:40 plus 30 hours is Sunday
                                // 21:40, and plus 20 minutes is 22:00.
                                tehuiLibaoTime = DateTime.Now.AddHours(24 - DateTime.Now.Hour + 21);
                                tehuiLibaoTime = tehuiLibaoTime.AddMinutes(60 - DateTime.Now.Minute);
                            }
                        }
                    }
                    else if (DateTime.Now.DayOfWeek == DayOfWeek.Sunday)
                    {
                        if (DateTime.Now.Hour >= 0)
                        {
                            // Sunday opens from midnight and ends at 22:00 the same day, using the
                            // same arithmetic as Tuesday.
                            if (DateTime.Now.Hour < 22)
                            {
                                showTehuiLibaoState = 1;
                                tehuiLibaoTime = DateTime.Now.AddHours(21 - DateTime.Now.Hour);
                                tehuiLibaoTime = tehuiLibaoTime.AddMinutes(60 - DateTime.Now.Minute);
                            }
                        }
                    }
                    break;

                default: break;
            }

        }
        else
        {
            // Once the end moment has passed, the window closes, purchases reset and the new state
            // is saved.
            if (tehuiLibaoTime.Ticks < DateTime.Now.Ticks)
            {
                showTehuiLibaoState = 0;
                isBuytehuiItem = new int[5];
                saveLibaoData();
            }

        }
    }

    public static int select_chapter;//章节
    public static int select_level;//关卡
    public static int playerLv;
    public static int playerExp;
    public static int playerGolds;
    public static int playerGems;
    public static int isVip;//是否是VIP
    public static int totalPrice;//玩家花费的钻石
    public static int clickShopTodayCount = 0;//开启商店次数
    public static int isRateGame = 0;
    public static int rate_playLevelCount = 0;//过关次数
    /// <summary>
    /// Date of the previous load, written by saveAdValuesData and compared with nowTime in
    /// readGameSave.
    /// </summary>
    public static DateTime time_ad = new DateTime(0);
    public static int openGetDoubleGoldsNum = 0;//开门领取双倍金币
    public static int watchVideoGetPropNum = 0;//看视频获取道具次数
    public static int watchVideoWinNum = 0;//赢了 看视频次数

    /// <summary>
    /// Read from its tick string in readGameSave and replaced by nowTime in FrameworkInit's
    /// timeCountTask once the lobby exists.
    /// </summary>
    public static DateTime loginGameTime{get;set;}

    public static DateTime signTime = new DateTime(0);

    public static DateTime xinshouLibaoTime = new DateTime(0);
    public static DateTime chaozhiLibaoTime = new DateTime(0);
    public static DateTime tehuiLibaoTime = new DateTime(0);

    public static int isBuyWSJLibao = 0 ;  //是否已购买 完胜局礼包

    public static int isInitSdjLibao = 0;
    public static int isBuySDJLibao = 0;  //是否已购买 疯狂摆摊首购礼包

    /// <summary>
    /// Indexed by chapter, as getShopBean uses select_chapter.
    /// </summary>
    public static ShopBean[] shopBeans;

    public static bool isGameHUDLvUp = false;

    //转盘相关
    public static int isOpenGambling = 0;

    public static int awheelGetAwradsCount = 0;
    public static DateTime awheelTime = new DateTime(0);//记录转盘次数的相关时间
    public static DateTime awheelTimeCountDown = new DateTime(0);//转盘界面倒计时

    public static void setSelectLevel(int chapterIndex, int levelIndex)
    {
        select_chapter = chapterIndex;
        select_level = levelIndex;
    }

    void Awake()
    {
        // Each bean also takes the level count of the matching GameData.levelDataList entry, so
        // that list must have at least as many entries as shopUpgradeList.
        shopBeans = new ShopBean[GameData.instance.shopUpgradeList.Length];
        for (int i = 0; i < shopBeans.Length; i++)
        {

            shopBeans[i] = new ShopBean(GameData.instance.shopUpgradeList[i].list, GameData.levelDataList[i].levelIndex.Length, i);
            if (i == 0)//第一家店出事默认开启
            {
                shopBeans[i].setShopState(1);
            }
            // These debug states are overwritten when readGameSave finds saved shop JSON, because
            // it replaces the whole array.
            if (FrameworkInit.instance.isUnlockAllLevel)
            {
                shopBeans[i].setShopState(1);
                shopBeans[i].setLevelAll3Star();
            }

        }
        readGameSave();//读取存档

        //调试代码
        for (int i = 0; i < shopBeans.Length; i++)
        {
            // Runs after readGameSave, so the unlock-all-shops debug flag still applies when a
            // save was loaded.
            if (FrameworkInit.instance.isUnlockAllShop)
            {
                shopBeans[i].setShopState(1);

            }
        }
        
        GuideManange.readGuideSave(); //读取引导数据
    }
    //设置达成条件的商店状态
    private static void setShopState()
    {
        //再调调用 playerLv++; 时调用
        for (int i = 0; i < shopBeans.Length; i++)
        {
            // Called after each level gained in addPlayerExp; a shop not yet in state 1 is set to
            // state 0 once playerLv reaches its unlock condition.
            ShopBean bean = shopBeans[i];
            if (bean.shopState != 1)
            {
                if (playerLv >= bean.getUnlockCondition())
                {
                    bean.setShopState(0);
                }
            }
        }
    }
   /// <summary>
   /// 获取某一商店的状态
    /// </summary>
   /// <returns></returns>
    public static ShopBean getShopBean()
    {
        //进入活动模式 并非进入正式关卡 
        if(ActivityMananger.isPlayActivityMode)
        {      
            // Activity beans are laid out five levels per chapter: progress_chapter 2 with
            // progress_level 3 gives index 13.
            return ActivityMananger.activity_shopBean[ActivityMananger.progress_chapter*5+ActivityMananger.progress_level];
        }
        else
            return shopBeans[GameBean.select_chapter];
    }

    public static ShopBean getShopBean(int chapter)
    {
        return shopBeans[chapter];
    }

    //获取最后解锁商店信息
    public static ShopBean getLastShopBean()
    {

        // Scans from the last shop down and returns the highest index in state 1; when no shop is
        // in state 1, it falls back to index 0.
        int tempIndex = 0;
        for (int i = shopBeans.Length - 1; i >= 0; i--)
        {
            //通知解锁达成
            if (shopBeans[i].shopState == 1)
            {
                tempIndex = i;
                break;
            }
        }
        return shopBeans[tempIndex];

    }


    /// <summary>
    /// 存放道具的个数，
    ///0：出水道具
    ///1：难度减一道具
    ///2：坏牌换新道具
    /// </summary>
    public static int[] playerProp = new int[3];

    public static void addPlayerGolds(int value, bool  isUpdate = true)
    {
        playerGolds += value;
        if (isUpdate)
        {
            MarketControl.updateUI();
        }
        // Negative amounts count as spending: -150 removes 150 golds and reports 150 to task_72.
        // Every call saves the player data.
        if (value < 0)
        {
            TaskShop.updateAchievementTask("task_72", Mathf.Abs(value), false);
        }
        savePlayerData();
    }
    public static void addPlayerGems(int value, bool  isUpdate = true)
    {
        playerGems += value;
        if (isUpdate)
        {
            MarketControl.updateUI();
        }
        // Same spending rule for gems, reported to task_73.
        if (value < 0)
        {
            TaskShop.updateAchievementTask("task_73", Mathf.Abs(value), false);
        }
        savePlayerData();

    }

    public static void addPlayerExp(int exp, bool  isUpdate = true)
    {
        // At the top level (exp.Length - 1), further experience is ignored.
        if (playerLv >= GameData.playerlvData.exp.Length - 1)
        {
            return;
        }
        playerExp += exp;

        bool isPlayerlvUp = false;
        // One gain can grant several levels: with 30 stored and 250 added, if getNextLvExp returns
        // 100 and then 150, two levels are gained and 30 remains.
        while (true)
        {
            if (playerExp >= GameData.playerlvData.getNextLvExp())
            {
                playerExp -= GameData.playerlvData.getNextLvExp();
                playerLv++;
                // Level numbers sent out are playerLv + 1, so the stored level is one below the
                // reported one.
                TRPlatform.onPlayerlevel(playerLv + 1);
                TaskShop.updateAchievementTask("task_78", playerLv + 1, false);
                isPlayerlvUp = true;

                setShopState();
                // Reaching the top level clamps playerLv, fills playerExp to getNextLvExp() and
                // stops the loop.
                if (playerLv >= GameData.playerlvData.exp.Length - 1)
                {
                    playerLv = GameData.playerlvData.exp.Length - 1;
                    playerExp = GameData.playerlvData.getNextLvExp();
                    break;
                }

            }
            else
            {
                break;
            }
        }
        if (isUpdate)
        {
            MarketControl.updateUI();

            if (LobbyControl.instance)
            {
                LobbyControl.instance.updateHUD();
            }

        }
        // While GameHUD is open, the popup is deferred by setting isGameHUDLvUp; otherwise
        // showLvUp plays the effect and popup at once.
        if (isPlayerlvUp)
        {
            //战情界面显示升级
            if (GameHUD.instance)
            {
                isGameHUDLvUp = true;
            }
            else
            {
                showLvUp();
            }
        }
    }

    public static void showLvUp()
    {
        MarketControl.updateLevelUp_Eff();
        //界面弹出
        TipsManager.instance.showLevelUp();
    }

    public static bool getIsFristInGame()
    {
        return isFristInGame == 0;
    }

    private static int isFristInGame = 0;
    //语言
    public static int gameLanguage = 0;

    public static int isSoundOn = 1;
    public static int isMusicOn = 1;
    
    //广告视频累计开门次数 （在开门时，如果大于5视频，直接移除）
    public static int adOpenValues = 0;
    public static readonly int cdTime = 3;  //cd间隔
    public static readonly int adOpenMaxValues = 5;
    public static readonly int watchVideoNumMin = 3;
    public static readonly int watchVideoNumMax = 6;//看视频获取道具 最大次数
    public static readonly int noWatchVideoNumMin = 2;
    public static readonly int noWatchVideoNumMax = 4;//赢了局不看视频获取道具 最大次数
    //是否是激活广告状态
    public static int isAdState = 0;

    public static readonly int watchVideoGetPropMax = 3;//看视频获取道具 最大次数
    public static readonly int watchVideoWinMax = 7;//赢了局不看视频获取道具 最大次数


    //每日签到数据
    public static int signDay = 0;
    public static int isSignToDay = 0;

    public static int showXinshouLibaoState = -1; //-1没有任何记录-->从未显示 对应false2  0-->展示中  1-->展示结束  对应fasle
    public static int showChaozhiLibaoState = -1; //-1没有任何记录-->从未显示 对应false2  0-->展示中  1-->展示结束  对应fasle
    public static bool isFirstShowChaozhi = false;
    public static int showTehuiLibaoState = 0;//0-->展示结束  1-->展示中
    public static int[] isBuytehuiItem = new int[5];
    //引导锁
    public static bool isFirstShow = false;

    //保存升级面板NEW的数据， 
    public static Dictionary<string, string> upgradeItemNewList = new Dictionary<string, string>();


    /// <summary>
    /// PlayerPrefs stores only int, float and string, so DateTime values are kept as tick strings
    /// here and in the other save methods, and readGameSave parses them back with long.Parse.
    /// </summary>
    public static void saveLoginGameTime()
    {
        PlayerPrefs.SetString("loginGameTime", loginGameTime.Ticks + "");
    }
    /**
     * 保存游戏数据
     * 
     */
    public static void saveGameData()
    {
    
        PlayerPrefs.SetInt("isSoundOn", isSoundOn);
        PlayerPrefs.SetInt("isMusicOn", isMusicOn);
        PlayerPrefs.SetInt("gameLanguage", gameLanguage);

        // The whole shop array is written as one LitJson string, which readGameSave reads back and
        // merges.
        PlayerPrefs.SetString("shopBeans", LitJson.JsonMapper.ToJson(shopBeans));
   
        savePlayerData();
    }
    public static void saveUpgradeItemNewList()
    {
        PlayerPrefs.SetString("upgradeItemNewList", LitJson.JsonMapper.ToJson(upgradeItemNewList));
    }

    /**
     * 保存玩家数据
     * 
     */
    public static void savePlayerData()
    {
        PlayerPrefs.SetInt("playerLv", playerLv);
        PlayerPrefs.SetInt("playerExp", playerExp);
        PlayerPrefs.SetInt("playerGolds", playerGolds);
        PlayerPrefs.SetInt("playerGems", playerGems);
        // totalPrice is stored under the key useGems.
        PlayerPrefs.SetInt("useGems", totalPrice);

        PlayerPrefs.SetInt("clickShopTodayCount", clickShopTodayCount);
        PlayerPrefs.SetInt("isVip", isVip);
        PlayerPrefs.SetInt("watchVideoGetPropNum", watchVideoGetPropNum);
        for (int i = 0; i < playerProp.Length; i++)
        {
            PlayerPrefs.SetInt("playerProp" + i, playerProp[i]);
        }

        playerGolds= PlayerPrefs.GetInt("playerGolds", 800);
        playerGems = PlayerPrefs.GetInt("playerGems", 0) ;

    }
    /// <summary>
    /// 完胜局
    /// </summary>
    public static void saveWSJLibao()
    {
        PlayerPrefs.SetInt("isBuyWSJLibao", isBuyWSJLibao);
    }
    /// <summary>
    /// 疯狂摆摊首购
    /// </summary>
    public static void saveSDJLibao()
    {
        PlayerPrefs.SetInt(ActivityMananger.prefs_isBuyLibao, isBuySDJLibao); 
    }

    /// <summary>
    /// 保存礼包数据
    /// </summary>
    public static void saveLibaoData()
    {
        // Writes the Tehui state, the five purchase flags and the end time; logicTehuiTime calls
        // it when a window closes.
        PlayerPrefs.SetInt("showTehuiLibaoState", showTehuiLibaoState);

        for (int i = 0; i < isBuytehuiItem.Length; i++)
        {
            PlayerPrefs.SetInt("isBuytehuiItem" + i, isBuytehuiItem[i]);
        }

        PlayerPrefs.SetString("tehuiLibaoTime", tehuiLibaoTime.Ticks + "");

    }
    /// <summary>
    /// 保存新手礼包数据
    /// </summary>
    public static void saveXinshouLibao()
    {
        PlayerPrefs.SetInt("showXinshouLibaoState", showXinshouLibaoState);
        PlayerPrefs.SetString("xinshouLibaoTime", xinshouLibaoTime.Ticks + "");

    }
    public static void saveChaozhiLibao()
    {
        PlayerPrefs.SetInt("showChaozhiLibaoState", showChaozhiLibaoState);
        PlayerPrefs.SetString("chaozhiLibaoTime", chaozhiLibaoTime.Ticks + "");

        PlayerPrefs.SetInt("isFirstShowChaozhi", isFirstShowChaozhi ? 1 : 0);
     

    }
   
    public static void saveAdValuesData()
    {
        PlayerPrefs.SetInt("adOpenValues", adOpenValues);
        // Stores the current clock, not the time_ad field; readGameSave calls this at every load,
        // so the next load compares against this launch's date.
        PlayerPrefs.SetString("time_ad", System.DateTime.Now.Ticks + "");
        PlayerPrefs.SetString("adCdTime", adCdTime.Ticks + "");

    }
    public static void saveRateData()
    {

        PlayerPrefs.SetInt("rate_playLevelCount", rate_playLevelCount);
        PlayerPrefs.SetInt("isRateGame", isRateGame);
    }

    public static void saveShareStateData()
    {
        PlayerPrefs.SetInt("isShare", isShare);
    }
    public static void saveWatchVideoNum()
    {
        PlayerPrefs.SetInt("openGetDoubleGoldsNum", openGetDoubleGoldsNum);
    }
    public static void saveAdsState()
    {
        // Always writes 1, whatever isAdState holds.
        PlayerPrefs.SetInt("isAdState", 1);
    }
    public static void saveSignData()
    {
        PlayerPrefs.SetInt("signDay", signDay);
        PlayerPrefs.SetInt("isSignToDay", isSignToDay);
      
        PlayerPrefs.SetString("signTime", signTime.Ticks + "");
    }
    /// <summary>
    /// 从文档中读取游戏数据
    /// </summary>
	public static void readGameSave()
    {
        isSoundOn = PlayerPrefs.GetInt("isSoundOn", 1);
         isMusicOn = PlayerPrefs.GetInt("isMusicOn", 1);
         isFristInGame = PlayerPrefs.GetInt("isFristInGame", 0);
        gameLanguage = PlayerPrefs.GetInt("gameLanguage", 0);

        
        playerLv = PlayerPrefs.GetInt("playerLv", 0);
        playerExp = PlayerPrefs.GetInt("playerExp", 0);
        playerGolds = PlayerPrefs.GetInt("playerGolds", 800);
        playerGems = PlayerPrefs.GetInt("playerGems", 0);
        totalPrice = PlayerPrefs.GetInt("useGems", 0);
        isVip = PlayerPrefs.GetInt("isVip", 0);
        clickShopTodayCount = PlayerPrefs.GetInt("clickShopTodayCount", 0);
        isBuyWSJLibao = PlayerPrefs.GetInt("isBuyWSJLibao", 0);  //完胜局
        isBuySDJLibao = PlayerPrefs.GetInt(ActivityMananger.prefs_isBuyLibao, 0);//疯狂摆摊与首购
        isInitSdjLibao = PlayerPrefs.GetInt(ActivityMananger.prefs_isInitLibao, 0);

        adOpenValues = PlayerPrefs.GetInt("adOpenValues", 0);

       // Missing keys default to "0", which gives DateTime(0) in year 1, so on a first launch
       // every date check below sees many days passed.
       time_ad = new DateTime(long.Parse(PlayerPrefs.GetString("time_ad", "0")));

        adCdTime = new DateTime(long.Parse(PlayerPrefs.GetString("adCdTime", "0")));
        openGetDoubleGoldsNum = PlayerPrefs.GetInt("openGetDoubleGoldsNum", 0);


         rate_playLevelCount = PlayerPrefs.GetInt("rate_playLevelCount", 0);
         isRateGame = PlayerPrefs.GetInt("isRateGame", 0);
         isShare = PlayerPrefs.GetInt("isShare", 0);
         isAdState = PlayerPrefs.GetInt("isAdState", 0);

        //签到相关数据
        signDay = PlayerPrefs.GetInt("signDay", 0);
        isSignToDay = PlayerPrefs.GetInt("isSignToDay", 0);
        signTime = new DateTime(long.Parse(PlayerPrefs.GetString("signTime", "0")));
      
        showChaozhiLibaoState = PlayerPrefs.GetInt("showChaozhiLibaoState", -1);
        chaozhiLibaoTime = new DateTime(long.Parse(PlayerPrefs.GetString("chaozhiLibaoTime", "0")));
        // Stored as 1 or 0; any nonzero value reads as true.
        isFirstShowChaozhi = PlayerPrefs.GetInt("isFirstShowChaozhi", 0) == 0 ? false : true;


        watchVideoGetPropNum = PlayerPrefs.GetInt("watchVideoGetPropNum", 0);
        watchVideoWinNum = PlayerPrefs.GetInt("watchVideoWinNum", 0);
        //转盘相关数据
        loadAwheelData();

     
        //上次登录游戏时间
        loginGameTime = new DateTime(long.Parse(PlayerPrefs.GetString("loginGameTime", "0")));


        //判断当前时间
        //判断今天日期
        DateTime ymd_now = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
        //上次领取时间

        DateTime ymd_signTime = new DateTime(signTime.Year, signTime.Month, signTime.Day, 0, 0, 0);


        // Both dates are cut to midnight, so Days counts calendar days: a sign-in on Monday
        // evening and a load on Tuesday morning give 1, which triggers the daily resets below.
        TimeSpan ts = ymd_now.Subtract(ymd_signTime);
        if (ts.Days > 0)
        {
            //广告开门次数
            adOpenValues = 0;
            //上次点击领取免费钻石时间
            adCdTime = DateTime.Now;

            //刷新显示商店（提示商店页面提示状态）
            clickShopTodayCount = 0;
            // A Chaozhi pack in state 0 is kept; any other state returns to -1.
            if (showChaozhiLibaoState != 0)//0表示活动中的状态
            {
                showChaozhiLibaoState = -1;
                isFirstShowChaozhi = false;
            }
            
            
        }
        // This check uses FrameworkInit.nowTime, not the device clock, against the date of
        // time_ad, which saveAdValuesData stamped at the previous load.
        ymd_now = new DateTime(FrameworkInit.nowTime.Year, FrameworkInit.nowTime.Month, FrameworkInit.nowTime.Day, 0, 0, 0);
        ymd_signTime = new DateTime(time_ad.Year, time_ad.Month, time_ad.Day, 0, 0, 0);
        ts = ymd_now.Subtract(ymd_signTime);
        // Exactly one day later keeps the signDay streak and clears only the daily flag and video
        // counts; Monday to Thursday gives 3 and also resets signDay. The same day gives 0 and
        // changes nothing.
        if (ts.Days == 1)
        {
            //需求变更 签到和看视频次数强制0  
            isSignToDay = 0;
            watchVideoGetPropNum = 0;
            watchVideoWinNum = 0;
        }
        else if (ts.Days > 1)
        {
            signDay =0;
            isSignToDay = 0;
            watchVideoGetPropNum = 0;
            watchVideoWinNum = 0;
        }

        //限制任意一天转盘机会
        ymd_signTime = new DateTime(awheelTime.Year, awheelTime.Month, awheelTime.Day, 0, 0, 0);
        // Reuses ymd_now from nowTime. Once a day has passed, wheel state 1 becomes 2 and the
        // award count resets. awheelTime is then stamped and saved on every load.
        ts = ymd_now.Subtract(ymd_signTime);
        if (ts.Days >= 1)
        {
            if (isOpenGambling == 1)
                isOpenGambling = 2;
            awheelGetAwradsCount = 0;
        }
        awheelTime = DateTime.Now;

        saveAwheelData();


        //限制时间
        MarketControl.instance.doCountFreeGemTime(false);
        MarketControl.instance.doCutChaozhiLibaoTime();
     
        saveAdValuesData();

        for (int i = 0; i < playerProp.Length; i++)
        {
            playerProp[i] = PlayerPrefs.GetInt("playerProp" + i, 0);
        }
        string save = PlayerPrefs.GetString("shopBeans", string.Empty);
        if (!string.IsNullOrEmpty(save))
        {
            JsonData temp = LitJson.JsonMapper.ToObject(save);
            #region 更新数据
            for (int i = 0; i < shopBeans.Length; i++)
            {
                //当集合数据商店信息长度小于游戏更新后的长度时， 数据集合插入更新后的数据
                if (temp.Count < i + 1)
                {
                    // Shops added since the save are appended from the fresh beans: 3 saved
                    // entries and 5 current shops add entries 3 and 4.
                    temp.Add(LitJson.JsonMapper.ToObject(LitJson.JsonMapper.ToJson(shopBeans[i])));
                }
            }

            for (int i = 0; i < temp.Count; i++)
            {
                //剔除空的数据集合
                if (((IDictionary)temp[i]).Contains("level_complete"))
                {
                    // A level_complete array that is empty or missing is rebuilt as zeros, one per
                    // level of GameData.levelDataList[i].
                    if (temp[i]["level_complete"].Count == 0)
                    {
                        temp[i]["level_complete"] = new JsonData();
                        temp[i]["level_complete"].SetJsonType(JsonType.Array);

                        for (int j = 0; j < GameData.levelDataList[i].levelIndex.Length; j++)
                        {
                            temp[i]["level_complete"].Add(0);
                        }
                    }
                }
                else
                {
                    temp[i]["level_complete"] = new JsonData();
                    temp[i]["level_complete"].SetJsonType(JsonType.Array);

                    for (int j = 0; j < GameData.levelDataList[i].levelIndex.Length; j++)
                    {
                        temp[i]["level_complete"].Add(0);
                    }
                }

            }


            #endregion

            // Round-trips through JSON text to rebuild typed ShopBean objects, replacing the array
            // built in Awake.
            shopBeans = LitJson.JsonMapper.ToObject<ShopBean[]>(LitJson.JsonMapper.ToJson(temp));
        }
        for (int i = 0; i < shopBeans.Length; i++)
        {
            // setData runs on each bean, whether it came from the save or from Awake.
            shopBeans[i].setData();
        }


        string save2 = PlayerPrefs.GetString("upgradeItemNewList", string.Empty);
        if (!string.IsNullOrEmpty(save2))
        {
            upgradeItemNewList = LitJson.JsonMapper.ToObject<Dictionary<string, string>>(save2);
        }
        else
        {
            upgradeItemNewList = new Dictionary<string, string>();
        }

        showXinshouLibaoState = PlayerPrefs.GetInt("showXinshouLibaoState", -1);
        xinshouLibaoTime = new DateTime(long.Parse(PlayerPrefs.GetString("xinshouLibaoTime", "0")));



        for (int i = 0; i < isBuytehuiItem.Length; i++)
        {
            isBuytehuiItem[i] = PlayerPrefs.GetInt("isBuytehuiItem" + i, 0);
        }
        tehuiLibaoTime = new DateTime(long.Parse(PlayerPrefs.GetString("tehuiLibaoTime", "0")));


        // Loaded last, so logicTehuiTime, called next, sees the saved state and end time.
        showTehuiLibaoState = PlayerPrefs.GetInt("showTehuiLibaoState", 0);

        //周汇惠时间点
        logicTehuiTime();

        //设置第一次进入游戏  
         if (isFristInGame == 0)
         {
          // On the first launch only, picks 0 for a Chinese or Simplified Chinese system language
          // and 1 otherwise, then stores the flag so this block runs once.
          isFristInGame = 1;
          if (Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.Chinese)
          {
           gameLanguage = 0;
          }
          else
          {
           gameLanguage = 1;
          }
         PlayerPrefs.SetInt("isFristInGame", isFristInGame);
         }
        gameLanguage = 0;
    }

     //转盘相关
    public static void loadAwheelData()
    {
        // readGameSave moves state 1 to 2 on a new day; awheelTimeCountDown keeps its own tick
        // string.
        isOpenGambling = PlayerPrefs.GetInt("isOpenGambling", 0);

        awheelGetAwradsCount = PlayerPrefs.GetInt("awheelGetAwradsCount", 0);
        awheelTime = new DateTime(long.Parse(PlayerPrefs.GetString("awheelTime", "0")));
        awheelTimeCountDown = new DateTime(long.Parse(PlayerPrefs.GetString("awheelTimeCountDown", "0")));
    }

    public static void saveAwheelData()
    {
        PlayerPrefs.SetInt("isOpenGambling", isOpenGambling);
        PlayerPrefs.SetInt("awheelGetAwradsCount", awheelGetAwradsCount);
        PlayerPrefs.SetString("awheelTime", awheelTime.Ticks + "");
        PlayerPrefs.SetString("awheelTimeCountDown", awheelTimeCountDown.Ticks + "");
    }
}
