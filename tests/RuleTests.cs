/*
 * Exercises the game's rules through the GameTest base. Each test drives the UI with command
 * strings passed to Do, then checks visible text, shown objects, log output and the state held by
 * singletons such as DataMgr, GameManager and TaskManager. Several tests set PlayerPrefs keys or
 * environment variables before acting, so setup must come before the taps that read it. Log
 * assertions match the text written by the ad and analytics wrappers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    [Fact]
    public void GiftCodesCheckEmptyLengthPrefixAndEachKindOnce()
    {
        Do("tap Setting");
        // Rows run in order against one shared state, so later rows depend on earlier ones. The
        // coin total accumulates from 0 to 300, then to 800 after the D code. Once a kind has been
        // redeemed, another code of that kind gets the already-redeemed toast even with a
        // different number, as the B0002 row shows.
        var cases = new (string code, string toast, int coins)[]
        {
            ("", "请输入兑换码", 0),
            ("ASBYX01", "输入兑换码错误", 0),
            ("XSBYX0001", "输入兑换码错误", 0),
            ("BSBYX0001", "300金币兑换成功", 300),
            ("BSBYX0002", "您已兑换过此礼包", 300),
            ("CSBYX0001", "4个提示兑换成功", 300),
            ("CSBYX0001", "您已兑换过此礼包", 300),
            ("DSBYX0001", "500金币兑换成功", 800),
            ("DSBYX0001", "您已兑换过此礼包", 800),
        };
        foreach (var c in cases)
        {
            // Each pass types the code and taps Exchange. It then checks both the toast and the
            // running coin total after that exchange.
            Do("type " + c.code);
            Do("tap Exchange");
            Assert.Equal(c.toast, Text("toastText"));
            Assert.Equal(c.coins, DataMgr.Instance.CoinNum);
        }
    }

    [Fact]
    public void CoinsNeverGoBelowZeroAndTheEventGivesOldAndNew()
    {
        DataMgr.Instance.CoinNum = 100;
        int[] seen = null;
        int during = -1;
        // The handler copies values while the event is firing, so the assertions see the state
        // inside the setter rather than after it.
        CoinEventHandler handler = () => { seen = DataMgr.Instance.CheckHasCoinAni(); during = DataMgr.Instance.CoinNum; };
        DataMgr.coinEvent += handler;
        // Going from 100 down by 140 would give -40, and the setter clamps it to 0. Inside the
        // event, CheckHasCoinAni already reports {100, 0} while CoinNum still reads 100, so the
        // event fires before the stored value changes.
        DataMgr.Instance.CoinNum -= 140;
        // The event is static, so unsubscribing keeps this handler out of later coin changes in
        // other tests.
        DataMgr.coinEvent -= handler;
        Assert.Equal(new[] { 100, 0 }, seen);
        Assert.Equal(100, during);
        Assert.Equal(0, DataMgr.Instance.CoinNum);
        // After PlayCoinAni the pending pair reads {0, 0}, so playing the animation consumes the
        // stored old value.
        DataMgr.Instance.PlayCoinAni();
        Assert.Equal(new[] { 0, 0 }, DataMgr.Instance.CheckHasCoinAni());
    }

    [Fact]
    public void SkinZeroIsAlwaysUnlockedAndTheLockedListShrinks()
    {
        Assert.True(DataMgr.Instance.IsSkinUnlock(0));
        // Locked skins come back in ascending order, and unlocking 3 removes only that entry.
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, DataMgr.Instance.GetLockedSkins());
        DataMgr.Instance.UnlockSkin(3);
        Assert.Equal(new[] { 1, 2, 4, 5 }, DataMgr.Instance.GetLockedSkins());
    }

    [Fact]
    public void DataLookUpsGuideAndLevelTimes()
    {
        Assert.Equal(5f, DataMgr.Instance.GetFishDataByType(FishType.Shark).length);
        Assert.Equal(2.5f, DataMgr.Instance.GetLevelDataById(1).goal);
        Assert.False(DataMgr.Instance.HasGuide());
        DataMgr.Instance.SetGuide();
        Assert.True(DataMgr.Instance.HasGuide());
        // A level with no stored time formats as 59:59.00. A stored 125.5 seconds formats as 2
        // minutes and 5.50 seconds.
        Assert.Equal("59:59.00", Util.formatTimeFull(DataMgr.Instance.GetTimeOfLevel(0)));
        DataMgr.Instance.SetTimeOfLevel(0, 125.5f);
        Assert.Equal("2:05.50", Util.formatTimeFull(DataMgr.Instance.GetTimeOfLevel(0)));
    }

    [Fact]
    public void MaxLevelOpensOnlyTheNextLevel()
    {
        // With MaxLevel at 1, the button at index 1 (the second level) is enabled and index 2
        // stays disabled.
        PlayerPrefs.SetInt("MaxLevel", 1);
        Do("tap Start");
        Assert.Contains("Level1 \"第2关\"\n", Host.Show());
        Assert.Contains("Level2 \"第3关\" (disabled)", Host.Show());
    }

    [Fact]
    public void NoSkinTrialOnceEverySkinIsUnlocked()
    {
        StartLevel();
        Assert.True(Shown("gameView"));
        Assert.Contains("[GSA] LevelStart level1 ", log.ToString());
    }

    [Fact]
    public void SkinTrialUnlocksTheSkinAtItsFifthAd()
    {
        for (int i = 1; i <= 4; i++) DataMgr.Instance.UnlockSkin(i);
        // With skins 1 to 4 unlocked, skin 5 is the only one left. Its stored ad count of 4 shows
        // as (4/5), so watching the ad on Use makes the fifth and unlocks it.
        PlayerPrefs.SetInt("ADSkionNum5", 4);
        Do("tap Start");
        Do("tap Level0");
        Assert.Equal("(4/5)", Text("ADNum"));
        Do("tap Use");
        Assert.True(DataMgr.Instance.IsSkinUnlock(5));
    }

    [Fact]
    public void ShopBuysWithEnoughCoinsAndOpensTheCoinPopupWithTooFew()
    {
        Do("tap Skin");
        Do("tap rightArrowBtn");
        // With no coins, the buy button opens the coin popup and leaves skin 1 locked.
        Do("tap buttons0");
        Assert.True(Shown("goldView"));
        Assert.False(DataMgr.Instance.IsSkinUnlock(1));
        Do("tap Close");
        // With 600 coins the purchase leaves 100, so the price is 500. Afterwards the Gold label
        // shows the new total, the select button appears and the lock hides.
        DataMgr.Instance.CoinNum = 600;
        Do("tap buttons0");
        Assert.True(DataMgr.Instance.IsSkinUnlock(1));
        Assert.Equal(100, DataMgr.Instance.CoinNum);
        Assert.Equal("100", Text("Gold"));
        Assert.True(Shown("buttons2") && !Shown("locks1"));
    }

    [Fact]
    public void ShopUnlocksAfterTheSetNumberOfAdsThenChooses()
    {
        Do("tap Skin");
        Do("tap rightArrowBtn");
        Do("tap buttons4");
        Do("tap buttons4");
        // Skin 1 needs three ads: two taps show (2/3) and the third unlocks it.
        Assert.Equal("(2/3)", Text("AdNumPrice"));
        Do("tap buttons4");
        Assert.True(DataMgr.Instance.IsSkinUnlock(1));
        Do("tap leftArrowBtn");
        // Going back a page and tapping select picks skin index 0 in the skin view.
        Do("tap buttons1");
        Assert.Equal(0, DataMgr.Instance.SkinViewSkinIndex);
        Assert.True(Shown("buttons2"));
    }

    [Fact]
    public void NoAdGivesTheMessage()
    {
        // The variable stays set for the rest of the process, which makes ads unavailable. A
        // failed ad shows the toast and leaves skin 1's counter at 0.
        Environment.SetEnvironmentVariable("TJ_NO_AD", "1");
        Do("tap Skin");
        Do("tap rightArrowBtn");
        Do("tap buttons4");
        Assert.Equal("暂无视频广告", Text("toastText"));
        Assert.Equal(0, PlayerPrefs.GetInt("ADSkionNum1"));
    }

    [Fact]
    public void StarsOnlyStrictlyBelowEachTime()
    {
        StartLevel();
        FinishLevel();
        // Setting the time after finishing and then reopening the End view makes the stars use 150
        // seconds. Star 0 stays hidden while stars 1 and 2 show.
        GameManager.Instance.SetGameTime(150f);
        ViewManager.Instance.SwitchView(ViewType.End);
        Assert.True(!Shown("stars0") && Shown("stars1") && Shown("stars2"));
    }

    [Fact]
    public void RewardCountsOnlyFinishedTasksAndTheAdTriplesIt()
    {
        StartLevel();
        FinishLevel();
        // Three small and three middle fish finish the two-fish tasks only.
        int bonus = TaskManager.Instance.GetTask().Where(t => t.fishNum == 2).Sum(t => t.rewardNum);
        // The reward is a base of 100 plus the finished tasks' rewards. A bonus of 50 would show
        // +150, and watching the ad would leave 450 coins.
        Assert.Equal("+" + (100 + bonus), Text("rewardNumText"));
        Do("tap WatchAd");
        Assert.Equal(3 * (100 + bonus), DataMgr.Instance.CoinNum);
        Assert.True(Shown("startView"));
        // The game's banner refresh ends with the level.
        int before = log.ToString().Length;
        Do("wait 31");
        Assert.DoesNotContain("banner at BOTTOM", log.ToString().Substring(before));
    }

    [Fact]
    public void OnlyShorterFishAreEaten()
    {
        StartLevel();
        Do("touch Shark");
        Do("touch Big");
        // Shark and Big are touched at the normal length. The player is then shrunk to 0.3, so
        // even Small is not eaten and its eaten count stays 0.
        Find("player").GetComponent<Fish>().length = 0.3f;
        Do("touch Small");
        Assert.Empty(GameManager.Instance.GetEatFish());
        Assert.Equal(0, gamedata.Instance.Fishlist[(int)FishType.Small]);
    }

    [Fact]
    public void StageRisesAtItsThresholdsAndTasksCount()
    {
        StartLevel();
        var stages = new List<int>();
        // A single delegate instance is kept so that the same one can be removed afterwards.
        Action<int> record = stages.Add;
        GameManager.gameStage += record;
        FinishLevel();
        GameManager.gameStage -= record;
        Assert.Equal(new[] { 1, 2 }, stages);
        Assert.Equal(3, gamedata.Instance.Fishlist[(int)FishType.Small]);
    }

    [Fact]
    public void TaskTickShowsOnceATaskIsDone()
    {
        StartLevel();
        // The task's index names its progress text and tick objects. One eat shows "1/", and six
        // in all show the tick in place of the text.
        int index = TaskManager.Instance.GetTask().FindIndex(t => t.fishType == FishType.Small);
        Do("touch Small");
        Assert.StartsWith("1/", Text("texts" + index));
        for (int i = 0; i < 5; i++) Do("touch Small");
        Assert.True(Shown("getSprites" + index) && !Shown("texts" + index));
    }

    [Fact]
    public void HomeStopsTheLevelAndDropsTheTrialSkin()
    {
        StartLevel();
        // Home resets the skin index to 0, clears every spawned fish and restores timeScale to 1.
        // A touch on a fish found before leaving eats nothing.
        DataMgr.Instance.CurSkinIndex = 2;
        GameObject small = Find("Small");
        Do("tap Pause");
        Do("tap Home");
        Assert.Equal(0, DataMgr.Instance.CurSkinIndex);
        Assert.Equal(0, Find("fishParent").transform.childCount);
        Player.Touch(Find("player"), small);
        Assert.Empty(GameManager.Instance.GetEatFish());
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TimerRepeatsUntilDestroyed()
    {
        int calls = 0;
        // With a 1-second interval, 3.1 seconds gives three calls. Destroy stops further calls and
        // removes the name.
        TimerManager.AddTimerRepeat("test", 1, args => calls++);
        Do("wait 3.1");
        Assert.Equal(3, calls);
        TimerManager.Destroy("test");
        Do("wait 2");
        Assert.Equal(3, calls);
        Assert.False(TimerManager.IsHaveTimer("test"));
    }

    private class Param { public string a; }

    [Fact]
    public void OnlineParamsReadGoodJsonAndFallBackOnBad()
    {
        // The JSON is an array of key/value pairs mapped onto Param's fields. Bad JSON yields an
        // object with a null field and logs the exception type.
        TJCfg.onlineParam = "[{\"key\":\"a\",\"value\":\"1\"}]";
        Assert.Equal("1", TJCfg.GetOnlineParam<Param>().a);
        TJCfg.onlineParam = "{bad";
        Assert.Null(TJCfg.GetOnlineParam<Param>().a);
        Assert.Contains("JsonReaderException", log.ToString());
    }

    [Fact]
    public void ModuleStatesAreOnUnlessSwitchedOff()
    {
        // Modules read as on until set to "off", and both the enum and string lookups see the
        // change.
        Assert.True(TJCfg.GetModuleState(TJCfg.ModuleType.gdt));
        TJCfg.SetModuleState("gdt", "off");
        Assert.False(TJCfg.GetModuleState(TJCfg.ModuleType.gdt));
        TJCfg.SetModuleState("gdt", "on");
        Assert.True(TJCfg.GetModuleState("gdt"));
    }

    [Fact]
    public void RewardCallbacksAndTheVivoTimeScale()
    {
        bool? result = null;
        // A callback receives true when an ad plays and false under TJ_NO_AD.
        TJADHelp.ShowIncentWithoutShowNormal(ok => result = ok);
        Assert.True(result);
        Environment.SetEnvironmentVariable("TJ_NO_AD", "1");
        TJADHelp.ShowIncent(ok => result = ok);
        Assert.False(result);
        Time.timeScale = 0.5f;
        // Without a callback, a timeScale of 0.5 survives a normal show, but with the channel set
        // the show resets it to 1.
        TJADHelp.ShowIncent();
        Assert.Equal(0.5f, Time.timeScale);
        Environment.SetEnvironmentVariable("TJ_CHANNEL", "vivo");
        TJADHelp.ShowIncent();
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void SdkWrappersGoThroughTheStandIn()
    {
        TJAds.ShowBanner();
        TJAds.ShowNormal();
        TGAnalyzeEventHelp.AnalyzeEventBegin("shop", new Dictionary<string, string> { { "k", "v" } });
        Assert.Contains("banner at 81", log.ToString());
        Assert.Contains("[ADS] interstitial", log.ToString());
        Assert.Contains("[GSA] EventBegin shop {\"k\":\"v\"}", log.ToString());
        Assert.True(TJAds.RewardReady() && TJCfg.config && TJCfg.adOpen && TJCfgHelp.TJCfgCanShowAD());
        Environment.SetEnvironmentVariable("TJ_CHANNEL", "huawei");
        Assert.True(TJCfgHelp.TJCfgCanShowPay());
        // Quit stops the player loop, so Player.running reads false.
        TJApp.Quit();
        Assert.False(Player.running);
    }
}
