/*
 * Tests the sign-in, box tip, gift pack and cloud panels the same way. Each test starts the game
 * at a set time and feeds it messages and waits through Game.input. It then checks PlayerPrefs,
 * GameBean totals, printed lines and how many copies of an object exist. Game.restart reuses the
 * last start's prefs file, which is how a next day or a relaunch is checked against what the
 * earlier run saved.
 */
using System;
using UnityEngine;
using Xunit;

public class EventPanelTests
{
    static readonly DateTime inEvent = new DateTime(2019, 1, 26, 10, 0, 0);

    /// <summary>
    /// Counts objects of that name in Engine.objects, hidden ones included. Destroyed objects are
    /// removed from that list, so they no longer count.
    /// </summary>
    static int copies(string name) => Engine.objects.FindAll(o => o.name == name).Count;

    [Fact]
    public void CheckInPaysOncePerCalendarDay()
    {
        // At 10:20 on January 26 the countdown reads 397h40m, so sign-in is expected to run until
        // midnight starting February 12.
        Game.start(inEvent.AddMinutes(20));
        Assert.Equal(1, Game.printed("[ActivitySignManager/t_time] text: 397小时40分钟"));
        Game.input("ActivitySignManager getAwarde");
        Assert.Equal(3, PlayerPrefs.GetInt("playerGems"));
        Assert.Equal(1, Game.printed("[GetResControl/p_getRes/t_res] text: 钻石x3"));
        Assert.Equal(1, Game.printed("[ActivitySignManager/b_get] hidden"));
        Assert.Equal(1, PlayerPrefs.GetInt("signDay_cj"));
        Assert.Equal(1, PlayerPrefs.GetInt("isSignToDay_cj"));
        Assert.Equal(FrameworkInit.nowTime.Date, new DateTime(long.Parse(PlayerPrefs.GetString("signTime_cj"))).Date);
        Assert.Equal(1, copies("eff_getNormal(Clone)"));
        // After 3.1 s the effect copy should be gone. A second claim on the same day should pay
        // nothing, so the gems stay at 3.
        Game.input("wait 3.1", "ActivitySignManager getAwarde");
        Assert.Equal(0, copies("eff_getNormal(Clone)"));
        Assert.Equal(3, GameBean.playerGems);

        // On the next day, against the same prefs file, the button is shown again and a claim adds
        // 3 more, 6 in all.
        Game.restart(inEvent.AddDays(1));
        Assert.True(Game.find<ActivitySignManager>("ActivitySignManager").b_get.activeSelf);
        Game.input("ActivitySignManager getAwarde");
        Assert.Equal(6, GameBean.playerGems);
    }

    [Fact]
    public void BoxDaysPayMoreAndCheckInEndsAfterDaySeventeen()
    {
        // Each row holds a preset sign-in day, the gems expected after claiming it, and the box
        // number whose event and effect should appear.
        int[][] boxes = { new[] { 5, 20, 1 }, new[] { 11, 25, 2 }, new[] { 17, 35, 3 } };
        foreach (int[] box in boxes)
        {
            Game.start(inEvent, null, "signDay_cj", box[0]);
            Game.input("ActivitySignManager getAwarde");
            Assert.Equal(box[1], GameBean.playerGems);
            Assert.Equal(1, Game.printed("event: getSign_box_" + box[2]));
            Assert.Equal(1, copies("eff_box_" + box[2] + "(Clone)"));
        }
        // Restarts on the prefs left by the day-17 case, so the day after the last box should find
        // the button hidden.
        Game.restart(inEvent.AddDays(1));
        Assert.False(Game.find<ActivitySignManager>("ActivitySignManager").b_get.activeSelf);
    }

    [Fact]
    public void BoxTipGrowsShowsItsRewardAndHidesAgain()
    {
        Game.start(inEvent);
        Transform tip = Game.find<ActivitySignManager>("ActivitySignManager").view_awarde.transform;
        // 0.2 s after the click the tip should be partway grown; the range checks only that it has
        // grown and not run far past full size.
        Game.input("ActivitySignManager OnClick_box 11", "wait 0.2");
        Assert.Equal(1, Game.printed("[ActivitySignManager/view_awarde/t_awarde] text: 25"));
        Assert.InRange(tip.localScale.x, 0.5f, 1.2f);
        // The second click, at 2 s, restarts the tip. One second later it should still be shown,
        // and within the next 1.6 s it should hide with scale 0.
        Game.input("wait 1.8", "ActivitySignManager OnClick_box 5", "wait 1");
        Assert.Equal(1, Game.printed("[ActivitySignManager/view_awarde/t_awarde] text: 20"));
        Assert.Equal(0, Game.printed("[ActivitySignManager/view_awarde] hidden"));
        Game.input("wait 1.6");
        Assert.Equal(1, Game.printed("[ActivitySignManager/view_awarde] hidden"));
        Assert.Equal(0f, tip.localScale.x);
    }

    [Fact]
    public void GiftPackTierFollowsSpending()
    {
        // Thirty spent gems should select the second tier: price 35, 180 gems, two of each item,
        // and the tier-2 picture, skin and box effect.
        Game.start(inEvent, null, "useGems", 30);
        Assert.Equal(1, Game.printed("[ActivitySdjLibaoManager/t_price] text: 35元"));
        Assert.Equal(1, Game.printed("[ActivitySdjLibaoManager/t_gems] text: 180"));
        Assert.Equal(1, Game.printed("[ActivitySdjLibaoManager/t_item] text: 三种道具x2"));
        Assert.Equal(1, Game.printed("[ActivitySdjLibaoManager/i_pic] sprite: spx_pic2"));
        Assert.Equal(1, Game.printed("[ActivitySdjLibaoManager/spine_libao] skin: skin2"));
        Assert.Equal(1, Game.printed("[ActivitySdjLibaoManager/eff_box_2] shown"));
        Game.input("wait 1");
        // One second after 10:00 on January 26 the pack shows 181:59:59, so it should close 182 h
        // later, at midnight starting February 3. The start on February 4 should leave its price
        // unset.
        Assert.Equal(1, Game.printed("[ActivitySdjLibaoManager/t_time] text: 剩余时间：181:59:59"));

        Game.start(new DateTime(2019, 2, 4), null, "useGems", 30);
        Assert.Null(Game.find<ActivitySdjLibaoManager>("ActivitySdjLibaoManager").t_price.text);
    }

    [Fact]
    public void BuyingThroughTheUnpaidBillingGrantsNothing()
    {
        // The pay_estimate switch sends the tier-1 purchase (price 15, 80 gems, 1 prop), which is
        // answered as unpaid, so nothing should be granted. After the restart without the switch,
        // buying should report that it cannot pay.
        Game.start(inEvent, "pay_estimate");
        Game.input("ActivitySdjLibaoManager buy");
        Assert.Equal(1, Game.printed("sound: ui_click"));
        Assert.Equal(1, Game.printed("purchase: {\"productId\":\"sdjlibao_1\",\"price\":15,\"gems\":80,\"propCount\":1}"));
        Assert.Equal(1, Game.printed("purchase answer: unpaid"));
        Assert.Equal(0, GameBean.playerGems);
        Assert.Equal(0, GameBean.playerProp[0]);

        Game.restart(inEvent);
        Game.input("ActivitySdjLibaoManager buy");
        Assert.Equal(1, Game.printed("pay: cannot pay"));
    }

    [Fact]
    public void PaidPackGrantsOnceAndStaysClosed()
    {
        Game.start(inEvent);
        // Payment is marked as succeeded before buying, so the first buy grants 80 gems and one of
        // each prop. The second buy must grant nothing more.
        FrameworkInit.instance.isPaySuccess = true;
        Game.input("ActivitySdjLibaoManager buy", "ActivitySdjLibaoManager buy");
        Assert.Equal(80, GameBean.playerGems);
        Assert.Equal(new[] { 1, 1, 1 }, GameBean.playerProp);
        Assert.Equal(1, Game.printed("[FrameworkInit/p_ui/b_sdjLibao] hidden"));
        Assert.Equal(3, PlayerPrefs.GetInt("isBuyLibao_cj"));

        // A relaunch on the same prefs should keep the pack button hidden and the 80 gems.
        Game.restart(inEvent);
        Assert.Equal(1, Game.printed("[FrameworkInit/p_ui/b_sdjLibao] hidden"));
        Assert.Equal(80, GameBean.playerGems);
    }

    [Fact]
    public void CloudBringsInTheShopInfoHudAndLeaves()
    {
        Game.start();
        // The cloud is sent isMoveDone. One second later the shop info HUD should be added, the
        // cloud hidden, and exactly one ShopInforControl present.
        Game.input("Cloud isMoveDone", "wait 1");
        Assert.Equal(1, Game.printed("scene added: ShopInforHUD"));
        Assert.Equal(1, Game.printed("[Cloud] hidden"));
        Assert.Equal(1, copies("ShopInforControl"));
    }

    [Fact]
    public void JumpClosesTheOpenShopInfoHudBeforeTheNextOne()
    {
        Game.start();
        Game.input("Cloud isMoveDone", "wait 1");
        // Showing the cloud again with the jump flag set loads a second HUD. Only one live
        // ShopInforControl should remain, and the flag should be cleared.
        TipsManager.instance.cloud.gameObject.SetActive(true);
        CloudControl.isJumpShop = true;
        Game.input("Cloud isMoveDone", "wait 1");
        Assert.Equal(2, Game.printed("scene added: ShopInforHUD"));
        Assert.Equal(1, copies("ShopInforControl"));
        Assert.True(ShopInforControl.instance);
        Assert.False(CloudControl.isJumpShop);
    }
}
