/*
 * Checks start-up and lobby timing. Start-up goes through the Start scene to the Lobby, and
 * FrameworkInit holds the clock, the ad mode and the screen scale. Game.input "wait" steps advance
 * FrameworkInit.nowTime by exactly the time given, so timers can be tested.
 */
using System;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartLoadsTheLobbyWithTheJavaSidesTimeAndAdState()
    {
        Game.start();
        FrameworkInit first = FrameworkInit.instance;
        Assert.Equal(1, Game.printed("scene: Start"));
        Assert.Equal(1, Game.printed("ad: start native ad"));
        Assert.Equal(1, Game.printed("scene: Lobby"));
        Assert.True(LobbyControl.instance);
        Assert.True(first);
        Assert.False(FrameworkInit.isAdMode);
        // nowTime is fetched at start-up, so it stays within a few seconds of the local clock.
        Assert.InRange((DateTime.Now - FrameworkInit.nowTime).TotalSeconds, -5, 5);
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Equal(1f, FrameworkInit.screenScaleWidth);
        Assert.Equal(1f, FrameworkInit.screenScaleHeight);
    }

    [Fact]
    public void EffectRemovesItselfAfterItsTimeOrAtOnceWhenHidden()
    {
        Game.start();
        GameObject prefab = Game.find<ActivitySignManager>("ActivitySignManager").eff_getNormal;
        GameObject timed = UnityEngine.Object.Instantiate(prefab), hidden = UnityEngine.Object.Instantiate(prefab);
        // The effect lives three seconds: after 2.9 s it still exists, and by 3.1 s it is gone. A
        // hidden copy is destroyed within one frame.
        Game.input("wait 2.9");
        hidden.SetActive(false);
        Engine.frame();
        Assert.True(timed);
        Assert.False(hidden);
        Game.input("wait 0.2");
        Assert.False(timed);
    }

    [Fact]
    public void IdleLobbyShowsAnInterstitialAfterThirtySeconds()
    {
        Game.start();
        DateTime before = FrameworkInit.nowTime;
        Game.input("wait 31");
        Assert.Equal(1, Game.printed("ad: interstitial PAGE_NOACTION"));
        Assert.Equal(31, (FrameworkInit.nowTime - before).TotalSeconds);
        // An updateHUD call between two 20-second waits restarts the idle count, and in the Game1
        // scene idling shows no ad.
        Game.input("wait 20", "LobbyControl updateHUD", "wait 20");
        Assert.Equal(1, Game.printed("ad: interstitial PAGE_NOACTION"));
        LoadLevel.loadNewScene("Game1");
        Game.input("wait 40");
        Assert.Equal(1, Game.printed("ad: interstitial PAGE_NOACTION"));
    }

    [Fact]
    public void AdModeFollowsTheJavaSideAndFocusFetchesTheTimeAgain()
    {
        Game.start();
        Game.input("FrameworkInit onAdMod 1");
        Assert.True(FrameworkInit.isAdMode);
        Game.input("FrameworkInit onAdMod 2");
        Assert.False(FrameworkInit.isAdMode);
        // Losing focus keeps the planted year 2000, and only regaining focus fetches the current
        // time again.
        FrameworkInit.nowTime = new DateTime(2000, 1, 1);
        Game.input("FrameworkInit OnApplicationFocus false");
        Assert.Equal(2000, FrameworkInit.nowTime.Year);
        Game.input("FrameworkInit OnApplicationFocus true");
        Assert.InRange((DateTime.Now - FrameworkInit.nowTime).TotalSeconds, -5, 5);
    }
}
