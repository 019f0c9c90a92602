/*
 * Daily sign-in panel. Start sets every slot from GameBean.signDay and shows the double button
 * only when the incentive_ad switch is on, today's slot has a gold reward and a reward ad is
 * ready. getRewards grants today's slot, advances signDay within 0 to 6, saves and closes the
 * panel. getDoubleGold plays a reward ad whose FinishWatchVideo callback calls getRewards(true).
 */
using UnityEngine;

public class SignInMananger : MonoBehaviour
{
    public SignInControl[] signList;
    public GameObject v_normal,v_double;

    void Start()
    {
        for (int i = 0; i < signList.Length; i++)
        {
            signList[i].setState(GameBean.signDay);
            
        }

        v_normal.SetActive(false);
        v_double.SetActive(false);
        if(TRPlatform.getSwichState("incentive_ad") && signList[GameBean.signDay].hasGoldType() && TRPlatform.HasRewardAd(ADPlatform.PAGE_DOUBLE))
        {
            v_double.SetActive(true);
        }else{
            v_normal.SetActive(true);
        }
        
       
    }

    //领取奖励
    public   void getRewards(bool isDouble = false)
    {
        // readGameSave compares this date with the device clock to decide when a new day starts.
        GameBean.signTime = FrameworkInit.nowTime;
        signList[GameBean.signDay].getRewards(isDouble);
        
        GameBean.signDay = GameBean.signDay + 1;
        //签到7天重置一轮
        if (GameBean.signDay > 6)
        {
            GameBean.signDay = 0;
        }
        GameBean.isSignToDay = 1;
        GameBean.saveSignData();
        LobbyControl.signDone = true;
        TipsManager.instance.closeSign();

        TRPlatform.CustomEventPopup(EventId.popup_signin, EventKey.click);
        SdkContorl.ShowInterstitial(ADPlatform.PAGE_SIGNIN);
    }


    private void finishVideoGetRewarde(){
       getRewards(true); 
    }

    //双倍
    public void getDoubleGold()
    {
        TRPlatform.StatisticsCustomEvent("签到双倍金币奖励第"+(GameBean.signDay+1)+"天"); 
        TRPlatform.cleanFinishWatchVideo();
        TRPlatform.FinishWatchVideo += finishVideoGetRewarde;
		TRPlatform.ShowRewardAd(ADPlatform.PAGE_DOUBLE);
    }

}
