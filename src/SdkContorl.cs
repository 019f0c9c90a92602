using UnityEngine;

/// <summary>
/// The game's side of the SDK: interstitials, and what a paid product grants.
/// </summary>
public class SdkContorl : MonoBehaviour
{
    public static SdkContorl instance;

    void Awake()
    {
        instance = this;
    }

    public static void ShowInterstitial(string page)
    {
        TRPlatform.ShowInterstitial(page);
    }

    //购买成功
    public void successCallBack(IAPSettings iapSettings)
    {
        for (int i = 0; i < GameBean.playerProp.Length; i++)
        {
            GameBean.playerProp[i] += iapSettings.propCount;
        }
        GameBean.addPlayerGems(iapSettings.gems);
        // The event pack's products mark it bought: 3 lies past its last tier, so init closes it.
        if (iapSettings.productId.StartsWith("sdjlibao"))
        {
            GameBean.isBuySDJLibao = 3;
            GameBean.saveSDJLibao();
            ActivitySdjLibaoManager.instance.init();
        }
    }
}
