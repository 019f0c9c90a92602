/*
 * Shows one of three tiers of a time-limited gift pack and starts its purchase. The tier lives in
 * GameBean.isBuySDJLibao. When the pack is not yet initialised, or the tier is 0, init picks the
 * tier from GameBean.totalPrice. It then fills the price, gem and item texts, the sprites, the
 * Spine skin and the box effect from arrays indexed by that tier, while a tier of 3 or more closes
 * the pack instead. The countdown text follows ActivityMananger.activityLibaoEndTime through the
 * updateActivityTime delegate.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class ActivitySdjLibaoManager : MonoBehaviour
{
    public static ActivitySdjLibaoManager instance;
    public IAPSettings[] iapData;

    public Image i_pic;//图片
    public Image i_original_price;//原价
    public Image i_sale;//折扣
    public Image i_name;//标题
    public Text t_price;
    public Text t_time;//剩余时间
    public Text t_item;
    public Text t_gems;

    public Sprite[] spx_pic;
    public Sprite[] spx_original_price;
    public Sprite[] spx_sale;
    public Sprite[] spx_name;

    public GameObject eff_box_1;
    public GameObject eff_box_2;
    public GameObject eff_box_3;

    public Spine.Unity.SkeletonGraphic spine_libao;
    public static int loseCount;

    /// <summary>
    /// Indexed by tier 0 to 2, like every sprite array.
    /// </summary>
    private string[] str_price = new string[] { "15元", "35元", "45元" };
    private string[] str_gems = new string[] { "80", "180", "270" };

    // Start is called before the first frame update
    private void Start()
    {
        instance = this;
        // The handler is removed in OnDestroy, so the static delegate keeps no handler for a
        // destroyed object.
        ActivityMananger.updateActivityTime += updateTime;

        init();
    }

    public void OnDestroy()
    {
        ActivityMananger.updateActivityTime -= updateTime;
    }

    public void init()
    {
        // Until ActivityMananger's timer has run, or once the pack window ends, this is zero or
        // less, and the view stays as set in the scene.
        if (ActivityMananger.activityLibaoEndTime.TotalSeconds <= 0)
            return;
        if (GameBean.isBuySDJLibao >= 3)
        {
            MarketControl.instance.closeSDJLibao();
            return;
        }

        // Example: totalPrice 30 lands in the middle band and gives tier 1. Exactly 22 gives 0 and
        // exactly 48 gives 1. The result is saved at once.
        if (GameBean.isInitSdjLibao == 0||GameBean.isBuySDJLibao==0)
        {
            if (GameBean.totalPrice <= 22)
                GameBean.isBuySDJLibao = 0;
            else if (GameBean.totalPrice > 22 && GameBean.totalPrice <= 48)
                GameBean.isBuySDJLibao = 1;
            else if (GameBean.totalPrice > 48)
                GameBean.isBuySDJLibao = 2;
            GameBean.isInitSdjLibao = 1;
            PlayerPrefs.SetInt(ActivityMananger.prefs_isInitLibao, GameBean.isInitSdjLibao);
            GameBean.saveSDJLibao();
        }

        t_price.text = str_price[GameBean.isBuySDJLibao];
        t_gems.text = str_gems[GameBean.isBuySDJLibao];
        // The item count is tier + 1, and so is the skin number.
        t_item.text = "三种道具x" + (GameBean.isBuySDJLibao + 1);
        spine_libao.initialSkinName = "skin" + (GameBean.isBuySDJLibao + 1);
        i_pic.sprite = spx_pic[GameBean.isBuySDJLibao];
        i_sale.sprite = spx_sale[GameBean.isBuySDJLibao];
        i_name.sprite = spx_name[GameBean.isBuySDJLibao];
        i_original_price.sprite = spx_original_price[GameBean.isBuySDJLibao];
        eff_box_1.SetActive(false);
        eff_box_2.SetActive(false);
        eff_box_3.SetActive(false);
        if (GameBean.isBuySDJLibao == 0)
        {
            eff_box_1.SetActive(true);
        }
        else if (GameBean.isBuySDJLibao == 1)
        {
            eff_box_2.SetActive(true);
        }
        else if (GameBean.isBuySDJLibao == 2)
        {
            eff_box_3.SetActive(true);
        }
    }
    //购买
    public void buy()
    {
        // Guards the IAP array index, so tier 3 or above never buys.
        if (GameBean.isBuySDJLibao >= iapData.Length)
            return;
        MusicControl.instance.playSound(MusicControl.soundName.ui_click);
        // With isPaySuccess set, the success callback runs directly with the tier's settings.
        // Otherwise the pay_estimate switch chooses between a purchase sent as JSON and a
        // cannot-pay notice.
        if (FrameworkInit.instance.isPaySuccess)
        {
            SdkContorl.instance.successCallBack(iapData[GameBean.isBuySDJLibao]);
        }
        else
        {
            if (TRPlatform.getSwichState("pay_estimate"))
            {
                TRPlatform.PurchaseItem(JsonMapper.ToJson(iapData[GameBean.isBuySDJLibao]));
            }
            else
            {
                TRPlatform.ShowCannotPay();
            }
        }
    }

    /// <summary>
    /// Formats total hours, minutes and seconds, two digits each.
    /// </summary>
    private void updateTime()
    {
        t_time.text = "剩余时间：" + ((int)ActivityMananger.activityLibaoEndTime.TotalHours).ToString("00") + ":" + ActivityMananger.activityLibaoEndTime.Minutes.ToString("00") + ":" + ActivityMananger.activityLibaoEndTime.Seconds.ToString("00");
    }
}
