/*
 * Checks the daily sign-in panel: which claim button it offers, what each claim pays and stores,
 * and what it logs. Passing "incentive_ad" as the second start argument makes the doubled claim
 * available.
 */
using System;
using UnityEngine;
using Xunit;

public class SignInTests
{
    [Fact]
    public void PlainClaimPaysTodayAndClosesThePanel()
    {
        Game.start();
        Assert.Equal(1, Game.printed("[SignInMananger/v_normal] shown"));
        Assert.Equal(0, Game.printed("[SignInMananger/v_double] shown"));
        // A day-one claim pays 100 gold on top of the 800 start. It stores the day, the claimed
        // flag and the sign time as ticks, then hides the panel.
        Game.input("SignInMananger getRewards");
        Assert.Equal(900, GameBean.playerGolds);
        Assert.Equal(1, PlayerPrefs.GetInt("signDay"));
        Assert.Equal(1, PlayerPrefs.GetInt("isSignToDay"));
        Assert.Equal(GameBean.signTime.Ticks + "", PlayerPrefs.GetString("signTime"));
        Assert.True(LobbyControl.signDone);
        Assert.Equal(1, Game.printed("[GetResControl/p_getRes/t_res] text: 金币x100"));
        Assert.Equal(1, Game.printed("[SignInMananger] hidden"));
        Assert.Equal(1, Game.printed("event: popup_signin click"));
        Assert.Equal(1, Game.printed("ad: interstitial PAGE_SIGNIN"));
    }

    [Fact]
    public void DoubledClaimPaysTwiceForOneVideoAndDaySevenWraps()
    {
        Game.start(null, "incentive_ad");
        Assert.Equal(1, Game.printed("[SignInMananger/v_double] shown"));
        int stale = 0;
        // A handler added before the claim is never called, yet the doubled claim still pays 800 +
        // 2 × 100.
        TRPlatform.FinishWatchVideo += () => stale++;
        Game.input("SignInMananger getDoubleGold");
        Assert.Equal(0, stale);
        Assert.Equal(1000, GameBean.playerGolds);
        Assert.Equal(1, Game.printed("event: 签到双倍金币奖励第1天"));
        Assert.Equal(1, Game.printed("ad: rewarded video PAGE_DOUBLE"));

        // A time_ad of now brings back the plain button. A claim on the seventh day pays 20 gems
        // and wraps signDay to 0.
        Game.start(null, "incentive_ad", "signDay", 6, "time_ad", DateTime.Now);
        Assert.Equal(1, Game.printed("[SignInMananger/v_normal] shown"));
        Game.input("SignInMananger getRewards");
        Assert.Equal(20, GameBean.playerGems);
        Assert.Equal(0, PlayerPrefs.GetInt("signDay"));
    }
}
