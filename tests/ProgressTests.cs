/*
 * Checks that player progress in GameBean survives a save and a restart, and what start-up does
 * with seeded values: daily resets, the weekly pack window, gold, gem and exp bookkeeping, and
 * login counters. Game.start takes key and value pairs after its first two arguments. Results are
 * read from GameBean, from PlayerPrefs, and from output lines through Game.printed.
 */
using System;
using UnityEngine;
using Xunit;

public class ProgressTests
{
    /// <summary>
    /// One shop with all ten levels at 3, used as the seed for the weekly pack test.
    /// </summary>
    static readonly string tenPassed = "[{\"index\":0,\"shopState\":1,\"level_complete\":[3,3,3,3,3,3,3,3,3,3]}]";

    [Fact]
    public void ProgressIsSavedAndReadBackAtTheNextStart()
    {
        Game.start();
        GameBean.addPlayerGolds(100);
        GameBean.addPlayerGems(5);
        GameBean.shopBeans[1].setShopState(0);
        GameBean.shopBeans[0].level_complete[0] = 3;
        GameBean.saveGameData();
        Game.restart();
        // Gold starts at 800, so adding 100 gives 900. The shop state set to 0 and the one
        // completed level both come back after the restart.
        Assert.Equal(900, GameBean.playerGolds);
        Assert.Equal(5, GameBean.playerGems);
        Assert.Equal(new[] { 1, 0, -1 }, Array.ConvertAll(GameBean.shopBeans, b => b.shopState));
        Assert.Equal(1, GameBean.shopBeans[0].getOpenProgress());
    }

    [Fact]
    public void DailyResetsFollowTheCalendarDayGap()
    {
        DateTime now = DateTime.Now;
        Game.start(null, null, "signTime", now.AddDays(-1), "time_ad", now.AddDays(-1), "awheelTime", now.AddDays(-1),
            "adOpenValues", 3, "clickShopTodayCount", 2, "showChaozhiLibaoState", 1, "signDay", 3, "isSignToDay", 1,
            "watchVideoGetPropNum", 2, "isOpenGambling", 1, "shopBeans", "[{\"index\":0,\"shopState\":1,\"level_complete\":[]}]");
        // Every stored time is one day back. The per-day counters drop to 0, showChaozhiLibaoState
        // drops to -1 and isOpenGambling moves from 1 to 2, while signDay keeps 3. The one-entry
        // shopBeans JSON is filled out to three shops of ten levels each.
        Assert.Equal(0, GameBean.adOpenValues);
        Assert.Equal(0, GameBean.clickShopTodayCount);
        Assert.Equal(-1, GameBean.showChaozhiLibaoState);
        Assert.Equal(3, GameBean.signDay);
        Assert.Equal(0, GameBean.isSignToDay);
        Assert.Equal(0, GameBean.watchVideoGetPropNum);
        Assert.Equal(2, GameBean.isOpenGambling);
        Assert.Equal(3, GameBean.shopBeans.Length);
        Assert.Equal(10, GameBean.shopBeans[0].level_complete.Length);

        // Only time_ad differs from the first start, now two days back, and signDay resets to 0. A
        // chaozhiLibaoTime one hour ahead keeps the pack state at 0.
        Game.start(null, null, "signTime", now.AddDays(-1), "time_ad", now.AddDays(-2), "signDay", 3,
            "showChaozhiLibaoState", 0, "chaozhiLibaoTime", now.AddHours(1));
        Assert.Equal(0, GameBean.signDay);
        Assert.Equal(0, GameBean.showChaozhiLibaoState);
    }

    [Fact]
    public void GoldGemsAndExpAreSavedWithSpendingCountedAndLevelUpShown()
    {
        Game.start();
        GameBean.addPlayerGolds(-50);
        GameBean.addPlayerGems(10);
        GameBean.addPlayerGems(-4);
        // 800 - 50 gives 750 gold and 10 - 4 gives 6 gems. task_72 and task_73 add up only the
        // amounts spent, 50 and 4.
        Assert.Equal(750, PlayerPrefs.GetInt("playerGolds"));
        Assert.Equal(6, PlayerPrefs.GetInt("playerGems"));
        Assert.Equal(50, PlayerPrefs.GetInt("task_72"));
        Assert.Equal(4, PlayerPrefs.GetInt("task_73"));

        // 260 exp passes two level-ups with 10 left over. playerLv reads 2 while the lobby label
        // shows Lv.3.
        GameBean.addPlayerExp(260);
        Assert.Equal(2, GameBean.playerLv);
        Assert.Equal(10, GameBean.playerExp);
        Assert.Equal(new[] { 1, 0, -1 }, Array.ConvertAll(GameBean.shopBeans, b => b.shopState));
        Assert.Equal(1, Game.printed("event: player level 2"));
        Assert.Equal(1, Game.printed("event: player level 3"));
        Assert.Equal(5, PlayerPrefs.GetInt("task_78"));
        Assert.Equal(1, Game.printed("[TipsManager/p_levelUp] shown"));
        Assert.Equal(1, Game.printed("[FrameworkInit/p_ui/eff_levelUp] shown"));
        Assert.Equal(1, Game.printed("[LobbyControl/t_level] text: Lv.3"));
    }

    [Fact]
    public void ExpIsPinnedAtTheTopLevelAndTheGameHudOnlyFlagsALevelUp()
    {
        Game.start();
        LoadLevel.loadSceneAdd("GameHUD");
        Engine.frame();
        // Exp far past the top stops at level 5 with 500 exp, and further exp is not added. With
        // GameHUD loaded, the level-up is flagged but no tip is shown.
        GameBean.addPlayerExp(100000);
        Assert.Equal(5, GameBean.playerLv);
        Assert.Equal(500, GameBean.playerExp);
        Assert.Equal(0, GameBean.shopBeans[2].shopState);
        Assert.True(GameBean.isGameHUDLvUp);
        Assert.Equal(0, Game.printed("[TipsManager/p_levelUp] shown"));
        GameBean.addPlayerExp(10);
        Assert.Equal(500, GameBean.playerExp);
    }

    [Fact]
    public void WeeklyPackOpensInItsHoursAndClosesPastItsDeadline()
    {
        DateTime now = DateTime.Now;
        Game.start(null, null, "shopBeans", tenPassed);
        // The pack is open on Tuesday from 10:00 to 22:00 and from Saturday 10:00 to Sunday 22:00.
        // For Saturday 15:30 the deadline is Sunday 22:00, compared with seconds cut off.
        bool open = now.DayOfWeek == DayOfWeek.Tuesday && now.Hour >= 10 && now.Hour < 22
            || now.DayOfWeek == DayOfWeek.Saturday && now.Hour >= 10 || now.DayOfWeek == DayOfWeek.Sunday && now.Hour < 22;
        Assert.Equal(open ? 1 : 0, GameBean.showTehuiLibaoState);
        if (open)
            Assert.Equal(now.Date.AddDays(now.DayOfWeek == DayOfWeek.Saturday ? 1 : 0).AddHours(22),
                GameBean.tehuiLibaoTime.AddTicks(-(GameBean.tehuiLibaoTime.Ticks % TimeSpan.TicksPerMinute)));

        // A deadline one minute past closes the pack and clears the bought flag, both in GameBean
        // and in PlayerPrefs.
        Game.start(null, null, "shopBeans", tenPassed, "showTehuiLibaoState", 1, "tehuiLibaoTime", now.AddMinutes(-1), "isBuytehuiItem0", 1);
        Assert.Equal(0, GameBean.showTehuiLibaoState);
        Assert.Equal(0, GameBean.isBuytehuiItem[0]);
        Assert.Equal(0, PlayerPrefs.GetInt("showTehuiLibaoState"));
        Assert.Equal(0, PlayerPrefs.GetInt("isBuytehuiItem0"));
    }

    [Fact]
    public void LoginDaysAndPlayHoursAreCountedOnceTheLobbyIsUp()
    {
        DateTime now = DateTime.Now;
        // With the last login three days back, one second in the lobby sets task_81 to 1 and
        // task_82 to 0 and moves the login time to today. An hour of play then raises task_82 to
        // 1.
        Game.start(null, null, "loginGameTime", now.AddDays(-3), "task_81", 5, "task_82", 7);
        Game.input("wait 1");
        Assert.Equal(1, PlayerPrefs.GetInt("task_81"));
        Assert.Equal(0, PlayerPrefs.GetInt("task_82"));
        Assert.Equal(FrameworkInit.nowTime.Date, new DateTime(long.Parse(PlayerPrefs.GetString("loginGameTime"))).Date);
        Game.input("wait 3600");
        Assert.Equal(1, PlayerPrefs.GetInt("task_82"));

        // A restart on the same day leaves task_81 at 1, while a last login of yesterday counts on
        // to 2.
        Game.restart();
        Game.input("wait 1");
        Assert.Equal(1, PlayerPrefs.GetInt("task_81"));
        Game.restart(null, null, "loginGameTime", now.AddDays(-1));
        Game.input("wait 1");
        Assert.Equal(2, PlayerPrefs.GetInt("task_81"));
    }
}
