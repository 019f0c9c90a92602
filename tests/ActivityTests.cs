/*
 * Checks the event's day-by-day state against the game clock. Each test starts the game with
 * Game.start at a chosen time, optionally seeding PlayerPrefs, then drives it with Game.input
 * lines. It asserts on ActivityMananger's statics, on object states and on how often a line was
 * printed. Every start resets the statics and uses a new prefs file, so cases within one test do
 * not leak into each other.
 */
using System;
using UnityEngine;
using Xunit;

public class ActivityTests
{
    /// <summary>
    /// A morning inside the event window, used wherever the exact day does not matter.
    /// </summary>
    static readonly DateTime inEvent = new DateTime(2019, 1, 26, 10, 0, 0);

    [Fact]
    public void EventDayAndCountdownFollowTheGameClock()
    {
        Game.start(inEvent);
        Assert.Equal(1, ActivityMananger.isOpenActivity);
        Assert.Equal(0, ActivityMananger.progress_index);
        Assert.True(ActivityMananger.isAutoShowActivityPanel);
        Assert.True(ActivityMananger.isAutoShowActivityLibaoPanel);
        // At 10:00 on January 26 the countdown reads 38 hours, so this event day is expected to
        // end at midnight starting January 28. Sixty seconds later it should read 37h59m.
        Assert.Equal(1, Game.printed("[ActivityMananger/t_time] text: 38小时00分钟"));
        Game.input("wait 60");
        Assert.Equal(1, Game.printed("[ActivityMananger/t_time] text: 37小时59分钟"));
    }

    [Fact]
    public void EventWindowsOpenAtTheirEdgesAndCloseAfterTheLastDay()
    {
        // One second before the window opens, the event is closed and the countdown text has never
        // been set.
        Game.start(new DateTime(2019, 1, 24, 23, 59, 59));
        Assert.Equal(0, ActivityMananger.isOpenActivity);
        Assert.Null(Game.find<ActivityMananger>("ActivityMananger").t_time.text);

        // Two seconds before midnight, a 3 s wait crosses into the next day. That should move the
        // progress to 1 and hide the open panel.
        Game.start(new DateTime(2019, 1, 27, 23, 59, 58));
        Game.input("ActivityMananger showActivity", "wait 3");
        Assert.Equal(1, ActivityMananger.progress_index);
        Assert.Equal(1, Game.printed("[ActivityMananger/p_activity] hidden"));

        // The last day (index 5) starts two seconds before it ends. After the wait the event
        // should be closed, and activityTime should stop changing.
        Game.start(new DateTime(2019, 2, 11, 23, 59, 58));
        Assert.Equal(5, ActivityMananger.progress_index);
        Game.input("wait 3");
        Assert.NotEqual(1, ActivityMananger.isOpenActivity);
        TimeSpan last = ActivityMananger.activityTime;
        Game.input("wait 3");
        Assert.Equal(last, ActivityMananger.activityTime);
    }

    [Fact]
    public void PanelsShowTheDaysLevelAndStartIt()
    {
        Game.start(inEvent);
        Game.input("ActivityMananger showActivity");
        Transform shops = Game.find<ActivityMananger>("ActivityMananger").trans_pointShop;
        Assert.Equal(1, Game.printed("[ActivityMananger/p_activity/t_shopName] text: 本次挑战店铺：小吃店"));
        Assert.Equal(1, Game.printed("[ActivityMananger/p_activity/spine_level1] animation: select"));
        Assert.Equal(1, Game.printed("[ActivityMananger/p_activity/spine_level2] animation: idle1"));
        Assert.Equal(1, shops.childCount);
        Assert.True(Game.find<ActivityMananger>("ActivityMananger").b_start.activeSelf);
        // The shop list holds one entry while the panel is open and none after closing, even after
        // reopening. The chongci panel should be shown once.
        Game.input("ActivityMananger closeActivity", "ActivityMananger showActivity", "ActivityMananger closeActivity");
        Assert.Equal(0, shops.childCount);
        Assert.Equal(1, Game.printed("[ActivityChongciManager/p_chongci] shown"));

        Game.input("ActivityMananger showActivityLevelInfor");
        Assert.Equal(1, Game.printed("[ActivityMananger/p_activityLevelInfor/t_levelName] text: 第1关"));
        Assert.Equal(1, Game.printed("[ActivityMananger/p_activityLevelInfor/t_targetValue] text: 目标：1000"));
        Assert.Equal(1, Game.printed("[ActivityMananger/p_activityLevelInfor/t_targetTips] hidden"));
        Game.input("ActivityMananger startGame");
        Assert.Equal(1, Game.printed("[FrameworkInit/p_ui] hidden"));
        Assert.Equal(1, Game.printed("scene: Game1"));
        Assert.Equal(1, Game.printed("scene added: GameHUD"));

        // A fresh start, so the debug path runs without the first half's state; debug_chapter 1
        // should lead to the Game2 scene.
        Game.start(inEvent);
        Game.find<ActivityMananger>("ActivityMananger").debug_chapter = 1;
        Game.input("ActivityMananger debugStartGame");
        Assert.Equal(1, Game.printed("scene: Game2"));
        Assert.Equal(1, Game.printed("scene added: GameHUD"));
    }

    [Fact]
    public void TrophyPaysTheChaptersRewardsOnce()
    {
        // The prefs mark the first chapter's reward as 1. After claiming, 1000 gold and 20 gems
        // should be paid and that entry should read 2, so a second claim finds nothing to pay.
        Game.start(inEvent, null, "awardeState_cj", "[1,0,0,0,0,0]");
        Game.input("ActivityMananger showActivity");
        Assert.True(Game.find<ActivityMananger>("ActivityMananger").b_getAwarde.activeSelf);
        Game.input("ActivityMananger getAwarde");
        Assert.Equal(1800, GameBean.playerGolds);
        Assert.Equal(20, GameBean.playerGems);
        Assert.Equal(1, Game.printed("[GetResControl/p_getRes/t_res] text: 金币x1000\\n钻石x20"));
        Assert.Equal("[2,0,0,0,0,0]", PlayerPrefs.GetString("awardeState_cj"));
    }
}
