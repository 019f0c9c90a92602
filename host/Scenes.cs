/*
 * Maps scene names to builders that SceneManager runs when a scene of that name is loaded, from
 * Program.Main or LoadLevel. Each builder creates objects through obj, add and prefab, hangs them
 * under a parent's transform, attaches components and sets the public fields the game scripts
 * read. data loads the scripts' JSON and text tables from a Data folder beside the program. Object
 * names matter, because Program.input finds its targets by name with GameObject.Find. Lobby reads
 * GameData.shopDataList, which GameData.Awake fills, so the Start scene has to be built before
 * Lobby.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Spine.Unity;

/// <summary>
/// Builds each scene's objects in code, in place of the scene files: the real classes, named after
/// the class or field they stand for, with the fields they read set. Art is a blank placeholder.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Must run before the first LoadScene; the keys have to match exactly the strings passed to
    /// LoadScene, such as those LoadLevel passes.
    /// </summary>
    public static void register()
    {
        SceneManager.builders["Bootstrap"] = () => add<Bootstrap>("Bootstrap");
        SceneManager.builders["Start"] = start;
        SceneManager.builders["Lobby"] = lobby;
        // Built as one object named ShopInforControl, which ShopInforControl.close destroys as a
        // whole.
        SceneManager.builders["ShopInforHUD"] = () => add<ShopInforControl>("ShopInforControl");
        SceneManager.builders["GameHUD"] = () => add<GameHUD>("GameHUD");
    }

    /// <summary>
    /// The object is put under the parent's transform when a parent is given, and its active state
    /// is set; inactive objects are panels or effects that the scripts later show with
    /// SetActive(true).
    /// </summary>
    static GameObject obj(string name, Component parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Returns the component rather than the object, so callers can set its fields straight away.
    /// </summary>
    static T add<T>(string name, Component parent = null) where T : Component, new() => obj(name, parent).AddComponent<T>();

    static GameObject prefab<T>(string name) where T : Component, new()
    {
        GameObject go = Engine.prefab(name);
        go.AddComponent<T>();
        return go;
    }

    /// <summary>
    /// Reads the whole file from the Data folder under AppContext.BaseDirectory; a missing file
    /// throws out of the builder.
    /// </summary>
    static TextAsset data(string file) => new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", file)));

    /// <summary>
    /// Each sprite carries only its name, kept in the order given.
    /// </summary>
    static Sprite[] sprites(params string[] names) => Array.ConvertAll(names, n => new Sprite { name = n });

    static void start()
    {
        // The object must keep this name, since TRActivity.GetAdState sends onAdMod to whatever
        // object GameObject.Find returns for FrameworkInit.
        GameObject fw = obj("FrameworkInit");
        fw.AddComponent<FrameworkInit>();
        // GameData.Awake parses this text, so the field must hold GameData.json before Awake runs.
        fw.AddComponent<GameData>().ta_gameData = data("GameData.json");
        var market = fw.AddComponent<MarketControl>();
        market.p_ui = obj("p_ui", fw.transform);
        market.t_golds = add<Text>("t_golds", market.p_ui.transform);
        market.t_gems = add<Text>("t_gems", market.p_ui.transform);
        market.t_freeGemTime = add<Text>("t_freeGemTime", market.p_ui.transform);
        market.t_chaozhiLibaoTime = add<Text>("t_chaozhiLibaoTime", market.p_ui.transform);
        market.eff_levelUp = obj("eff_levelUp", market.p_ui.transform, false);
        market.b_sdjLibao = obj("b_sdjLibao", market.p_ui.transform);
        fw.AddComponent<GameBean>();
        fw.AddComponent<SdkContorl>();
        var music = fw.AddComponent<MusicControl>();
        music.audioSource = fw.AddComponent<AudioSource>();
        // Clip names must equal the MusicControl.soundName members, because playSound looks clips
        // up by the enum member's name.
        music.clips = new[] { new AudioClip { name = "ui_click" }, new AudioClip { name = "ui_clickClose" } };
        // Program.input counts every typed command through EventSystem.current.pointerEvents, and
        // this is the only EventSystem any builder adds.
        fw.AddComponent<EventSystem>();
    }

    static void lobby()
    {
        var lobby = add<LobbyControl>("LobbyControl");
        lobby.t_level = add<Text>("t_level", lobby);
        lobby.t_exp = add<Text>("t_exp", lobby);
        var tips = add<TipsManager>("TipsManager");
        tips.p_levelUp = obj("p_levelUp", tips, false);
        var res = add<GetResControl>("GetResControl");
        res.p_getRes = obj("p_getRes", res, false);
        res.t_res = add<Text>("t_res", res.p_getRes.transform);

        var sign = add<SignInMananger>("SignInMananger");
        // closeSign hides this whole object, which is the sign-in manager together with its seven
        // slots.
        tips.p_sign = sign.gameObject;
        sign.signList = new SignInControl[7];
        for (int i = 0; i < 7; i++)
        {
            var slot = sign.signList[i] = add<SignInControl>("SignInControl" + (i + 1), sign);
            slot.dayIndex = i;
            // Days 0 to 5 give 100*(i+1) gold (type 0), so day 0 gives 100 and day 5 gives 600;
            // day 6 gives 20 gems (type 1).
            slot.type = i < 6 ? 0 : 1;
            slot.count = i < 6 ? 100 * (i + 1) : 20;
            // Both marks start hidden, and SignInControl.setState shows them by comparing dayIndex
            // with the sign day.
            slot.i_got = obj("i_got", slot, false);
            slot.i_today = obj("i_today", slot, false);
        }
        sign.v_normal = obj("v_normal", sign, false);
        sign.v_double = obj("v_double", sign, false);

        var act = add<ActivityMananger>("ActivityMananger");
        act.ta_activityGameBean = data("ActivityGameBean.json");
        act.ta_levelData = data("ActivityLevelData.txt");
        act.ta_activityAwarde = data("ActivityAwarde.txt");
        act.p_activity = obj("p_activity", act, false);
        act.p_activityLevelInfor = obj("p_activityLevelInfor", act, false);
        act.b_start = obj("b_start", act.p_activity.transform);
        act.b_getAwarde = obj("b_getAwarde", act.p_activity.transform);
        act.b_start_debug = obj("b_start_debug", act.p_activity.transform);
        act.trans_pointShop = obj("trans_pointShop", act.p_activity.transform).transform;
        act.i_arrow = obj("i_arrow", act.p_activity.transform).transform;
        act.t_time = add<Text>("t_time", act);
        act.t_shopName = add<Text>("t_shopName", act.p_activity.transform);
        act.t_levelName = add<Text>("t_levelName", act.p_activityLevelInfor.transform);
        // Entry 0 is the Chinese text and entry 1 the English one; getStr picks between them by
        // GameBean.gameLanguage.
        act.t_levelName.gameObject.AddComponent<MyTextLanguageExtension>().str_language = new[] { "第x关", "Level x" };
        act.t_targetValue = add<Text>("t_targetValue", act.p_activityLevelInfor.transform);
        act.t_targetTips = add<Text>("t_targetTips", act.p_activityLevelInfor.transform);
        act.spine_levelList = new SkeletonGraphic[5];
        act.i_pointTaizi = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            act.spine_levelList[i] = add<SkeletonGraphic>("spine_level" + (i + 1), act.p_activity.transform);
            act.i_pointTaizi[i] = obj("i_pointTaizi" + (i + 1), act.p_activity.transform);
            // Pedestal i sits at x = 100*i, which gives 0, 100, 200, 300 and 400.
            act.i_pointTaizi[i].transform.localPosition = new Vector3(100 * i, 0, 0);
        }
        // Makes one prefab per ShopData entry, named pb_shop1 onward; if GameData.Awake has not
        // filled shopDataList yet, this line throws.
        act.pb_shopList = new GameObject[GameData.shopDataList.Length];
        for (int i = 0; i < act.pb_shopList.Length; i++)
        {
            act.pb_shopList[i] = Engine.prefab("pb_shop" + (i + 1));
        }

        var chongci = add<ActivityChongciManager>("ActivityChongciManager");
        chongci.p_chongci = obj("p_chongci", chongci, false);

        var check = add<ActivitySignManager>("ActivitySignManager");
        // There are eighteen slots at x = 0 to 17, and each has a child Image named i_back;
        // because that child name repeats, only the parent names slot1 to slot18 tell the slots
        // apart.
        check.img_backList = new Image[18];
        for (int i = 0; i < 18; i++)
        {
            GameObject slot = obj("slot" + (i + 1), check);
            slot.transform.localPosition = new Vector3(i, 0, 0);
            check.img_backList[i] = add<Image>("i_back", slot.transform);
        }
        Sprite[] marks = sprites("spx_notGet", "spx_get");
        check.spx_notGet = marks[0];
        check.spx_get = marks[1];
        check.b_get = obj("b_get", check);
        check.eff_daiqiandao = obj("eff_daiqiandao", check);
        check.eff_box_1 = prefab<DestroyEff>("eff_box_1");
        check.eff_box_2 = prefab<DestroyEff>("eff_box_2");
        check.eff_box_3 = prefab<DestroyEff>("eff_box_3");
        check.eff_getNormal = prefab<DestroyEff>("eff_getNormal");
        check.trans_arrow = obj("trans_arrow", check).transform;
        check.t_time = add<Text>("t_time", check);
        check.view_awarde = obj("view_awarde", check, false);
        // The view starts inactive and at zero scale, so showing it takes both SetActive(true) and
        // a scale above zero.
        check.view_awarde.transform.localScale = Vector3.zero;
        check.t_awarde = add<Text>("t_awarde", check.view_awarde.transform);

        var pack = add<ActivitySdjLibaoManager>("ActivitySdjLibaoManager");
        pack.iapData = new IAPSettings[3];
        for (int i = 0; i < 3; i++)
        {
            // Tier i sells sdjlibao_(i+1): i = 0 costs 15 for 80 gems and 1 of each prop, and i =
            // 2 costs 45 for 270 gems and 3 of each; SdkContorl.successCallBack treats any id
            // starting with sdjlibao as this pack.
            pack.iapData[i] = new IAPSettings { productId = "sdjlibao_" + (i + 1), price = new[] { 15, 35, 45 }[i], gems = new[] { 80, 180, 270 }[i], propCount = i + 1 };
        }
        pack.i_pic = add<Image>("i_pic", pack);
        pack.i_original_price = add<Image>("i_original_price", pack);
        pack.i_sale = add<Image>("i_sale", pack);
        pack.i_name = add<Image>("i_name", pack);
        pack.t_price = add<Text>("t_price", pack);
        pack.t_time = add<Text>("t_time", pack);
        pack.t_item = add<Text>("t_item", pack);
        pack.t_gems = add<Text>("t_gems", pack);
        pack.spx_pic = sprites("spx_pic1", "spx_pic2", "spx_pic3");
        pack.spx_original_price = sprites("spx_original_price1", "spx_original_price2", "spx_original_price3");
        pack.spx_sale = sprites("spx_sale1", "spx_sale2", "spx_sale3");
        pack.spx_name = sprites("spx_name1", "spx_name2", "spx_name3");
        pack.eff_box_1 = obj("eff_box_1", pack, false);
        pack.eff_box_2 = obj("eff_box_2", pack, false);
        pack.eff_box_3 = obj("eff_box_3", pack, false);
        pack.spine_libao = add<SkeletonGraphic>("spine_libao", pack);

        // Named Cloud rather than after its class, and placed at the root instead of under
        // TipsManager.
        tips.cloud = add<CloudControl>("Cloud");
    }
}
