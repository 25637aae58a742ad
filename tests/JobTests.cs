using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game through its own start with PlayerPrefs in a temp file, and drives it with the
/// host's commands, as a player does.
/// </summary>
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// A fresh Guid name gives every test its own prefs file. PlayerPrefs writes the file only on
    /// Save or quit, so it may never exist.
    /// </summary>
    private readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
    protected readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
        // Unsetting these makes reward ads available, so they are watched at once, and gives the
        // channel its default value.
        Environment.SetEnvironmentVariable("TJ_NO_AD", null);
        Environment.SetEnvironmentVariable("TJ_CHANNEL", null);
        Application.targetFrameRate = 60;
        Console.SetOut(log);
        Host.Start();
    }

    public void Dispose()
    {
        Player.Quit();
        // File.Delete does not throw when the file was never written.
        File.Delete(prefs);
    }

    protected static string Do(string command) { return Host.Do(command); }

    protected static void Restart()
    {
        Player.Quit();
        Host.Start();
    }

    protected static GameObject Find(string name)
    {
        // Objects yields parents before their children, in scene order, so LastOrDefault picks the
        // latest match, such as a newer copy of an object with the same name. It gives null when
        // no active object has the name.
        return Player.Objects().LastOrDefault(g => g.activeInHierarchy && g.name == name);
    }

    protected static bool Shown(string name) { return Find(name) != null; }

    /// <summary>
    /// Throws NullReferenceException when no active object has that name, which fails the calling
    /// test.
    /// </summary>
    protected static string Text(string name) { return Find(name).GetComponent<Text>().text; }

    /// <summary>Level 1 from the start screen, with every skin unlocked so that no popup comes.</summary>
    protected static void StartLevel()
    {
        for (int i = 1; i <= 5; i++) DataMgr.Instance.UnlockSkin(i);
        Do("tap Start");
        Do("tap Level0");
        Do("tap Start");
    }

    /// <summary>Level 1's goal is 1.5: three small fish, then three middle ones.</summary>
    protected static void FinishLevel()
    {
        foreach (string fish in new[] { "Small", "Small", "Small", "Middle", "Middle", "Middle" }) Do("touch " + fish);
    }
}

public class JobTests : GameTest
{
    [Fact]
    public void StartScreenShowsSavedCoinsAndTopBanner()
    {
        DataMgr.Instance.CoinNum = 300;
        // The coins are set before the restart, so the label checked is the one on the start
        // screen built after it.
        Restart();
        Assert.Contains("GoldText \"300\"", Host.Show());
        Assert.Contains("banner at TOP", log.ToString());
    }

    [Fact]
    public void SettingsSwitchesFlipAndAreKeptAfterRestart()
    {
        Do("tap Setting");
        Do("tap Sound");
        Do("tap Music");
        Assert.True(Shown("soundDot1") && Shown("musicDot1"));
        // After the restart the switches must come back from the saved prefs file, so soundDot1
        // shows and soundDot0 does not.
        Restart();
        Do("tap Setting");
        Assert.True(Shown("soundDot1") && !Shown("soundDot0") && Shown("musicDot1"));
        Do("tap Close");
        Assert.False(Shown("settingView"));
    }

    [Fact]
    public void GiftCodeAddsCoinsOnce()
    {
        Do("tap Setting");
        Do("type ASBYX0001");
        Do("tap Exchange");
        Assert.Equal("200金币兑换成功", Text("toastText"));
        // A second exchange of the same code must be refused, and the coin count must stay at the
        // single 200.
        Do("tap Exchange");
        Assert.Equal("您已兑换过此礼包", Text("toastText"));
        Assert.Equal(200, DataMgr.Instance.CoinNum);
    }

    [Fact]
    public void SkinShopPagesLocksComingSoonAndBack()
    {
        Do("tap Skin");
        Assert.True(Shown("page0") && Shown("buttons2"));
        Do("swipe left");
        Assert.True(Shown("page1") && Shown("locks1") && Shown("buttons0") && Shown("buttons4"));
        Assert.Equal("500", Text("buySkinPriceText"));
        Do("tap rightArrowBtn");
        Do("tap leftArrowBtn");
        Do("swipe right");
        Assert.True(Shown("page0"));
        // Six taps are expected to pass the last page, where the right arrow is no longer shown.
        for (int i = 0; i < 6; i++) Do("tap rightArrowBtn");
        Assert.False(Shown("rightArrowBtn"));
        Do("tap buttons3");
        Assert.Equal("拼命开发中...", Text("toastText"));
        Do("tap Back");
        Assert.True(Shown("startView"));
    }

    [Fact]
    public void CoinPopupGives450ForAnAd()
    {
        Do("tap Skin");
        Do("tap rightArrowBtn");
        Do("tap buttons0");
        Assert.Equal("0", Text("coin"));
        Do("tap WatchAd");
        Assert.Equal(450, DataMgr.Instance.CoinNum);
        Assert.Equal("450", Text("coin"));
        Do("tap Close");
        Assert.False(Shown("goldView"));
    }

    [Fact]
    public void LevelSelectEnablesReachedLevelsAndOpensSkinTrial()
    {
        Do("tap Start");
        Assert.DoesNotContain("Level0 \"第1关\" (disabled)", Host.Show());
        Assert.Contains("Level1 \"第2关\" (disabled)", Host.Show());
        Do("tap Level0");
        Assert.True(Shown("changeSkinView"));
    }

    [Fact]
    public void SkinTrialUsesALockedSkinForTheLevel()
    {
        Do("tap Start");
        Do("tap Level0");
        Assert.False(Shown("JumpBtn"));
        Assert.Equal("(0/5)", Text("ADNum"));
        Do("wait 1");
        Assert.True(Shown("JumpBtn"));
        Do("key M");
        // Single throws unless exactly one of skins1 to skins5 is shown, so the test also checks
        // that only one trial skin is offered.
        int skin = Enumerable.Range(1, 5).Single(i => Shown("skins" + i));
        Do("tap Use");
        Assert.True(Shown("taskView"));
        Assert.Equal(skin, DataMgr.Instance.CurSkinIndex);
        Do("tap Start");
        // The skin index is used as the player's child index, so the child at that index must be
        // the active one.
        Assert.True(Find("player").transform.GetChild(skin).gameObject.activeSelf);
    }

    [Fact]
    public void TaskScreenShowsThreeTasksAndStarts()
    {
        for (int i = 1; i <= 5; i++) DataMgr.Instance.UnlockSkin(i);
        Do("tap Start");
        Do("tap Level0");
        for (int i = 0; i < 3; i++)
        {
            TaskData task = TaskManager.Instance.GetTask()[i];
            Assert.Equal(task.des, Find("taskPanels" + i).transform.GetChild(0).GetComponent<Text>().text);
            Assert.Equal("+" + task.rewardNum, Find("taskPanels" + i).transform.GetChild(1).GetComponent<Text>().text);
            Assert.Equal(task.iconSprite.name, Find("taskPanels" + i).transform.GetChild(2).GetComponent<Image>().sprite.name);
        }
        Do("tap Start");
        Assert.True(Shown("gameView"));
    }

    [Fact]
    public void PlayingGrowsThePlayerToTheEndScreen()
    {
        StartLevel();
        Assert.Equal("0.40厘米", Text("curLengthText"));
        Do("touch Small");
        Assert.Equal("0.55厘米", Text("curLengthText"));
        Assert.True(Find("progress").GetComponent<Image>().fillAmount > 0.36f);
        Assert.True(Shown("stageBorders1") && !Shown("stageBorders0"));
        Assert.NotEqual("0:00.00", Text("timeText"));
        FinishLevel();
        Assert.True(Shown("endView"));
    }

    [Fact]
    public void PauseStopsTheClockAndHomeEndsTheLevel()
    {
        StartLevel();
        Do("tap Pause");
        string paused = Text("timeText");
        // With the game paused, three seconds of frames must leave the clock text unchanged.
        Do("wait 3");
        Assert.Equal(paused, Text("timeText"));
        Do("tap Continue");
        Assert.NotEqual(paused, Text("timeText"));
        Do("tap Pause");
        Do("tap Home");
        Assert.True(Shown("startView") && !Shown("gameView"));
        Assert.Contains("LevelFinish level1 ", log.ToString());
    }

    [Fact]
    public void EndScreenShowsTheResultAndBackAddsTheReward()
    {
        StartLevel();
        FinishLevel();
        Assert.StartsWith("时间: 0:0", Text("curTimeText"));
        Assert.True(Shown("stars0") && Shown("stars1") && Shown("stars2"));
        Assert.Equal("累计吞食量: 6", Text("eatNumText"));
        // TrimStart strips the leading plus, so a label such as "+30" becomes 30, which must equal
        // the coins after Back, since the test started with none.
        int reward = int.Parse(Text("rewardNumText").TrimStart('+'));
        Do("tap Back");
        Assert.Equal(reward, DataMgr.Instance.CoinNum);
        Assert.Contains("LevelFinish level1 ", log.ToString());
        Do("tap Start");
        // The line must end right after the label, without " (disabled)", so level 2 is now open.
        Assert.Contains("Level1 \"第2关\"\n", Host.Show());
    }

    [Fact]
    public void ToastFadesInStaysAndFadesOut()
    {
        HintMgr.Instance.ShowToast("你好");
        Do("wait 1");
        Assert.Equal(1f, Find("toastCanvasGroup").GetComponent<CanvasGroup>().alpha);
        Do("wait 2");
        Assert.Equal("你好", Text("toastText"));
        Do("wait 1");
        Assert.False(Shown("toastCanvasGroup"));
    }

    [Theory]
    [InlineData(60, null)]
    [InlineData(20, "Screen.SetResolution 1344x756")]
    [InlineData(10, "Screen.SetResolution 960x540")]
    public void FrameRateGuardScalesTheResolution(int fps, string expected)
    {
        Application.targetFrameRate = fps;
        Restart();
        // At 10 fps, "wait 4" runs ceil(4 × 10 − 0.001) = 40 frames, and no resolution change may
        // happen yet.
        Do("wait 4");
        Assert.DoesNotContain("SetResolution", log.ToString());
        Do("wait 1.5");
        // The last SetResolution line is checked, or null when there is none, as at 60 fps. The
        // expected sizes are the 1920x1080 screen scaled by 0.7 (1344x756) at 20 fps and by 0.5
        // (960x540) at 10 fps.
        Assert.Equal(expected, log.ToString().Split('\n').Select(l => l.Trim()).LastOrDefault(l => l.StartsWith("Screen.SetResolution")));
    }

    [Fact]
    public void TimersCollectEverySecondAndRefreshTheBottomBanner()
    {
        int collections = GC.CollectionCount(2);
        Do("wait 2");
        // Two seconds of frames must bring at least two more full garbage collections.
        Assert.True(GC.CollectionCount(2) >= collections + 2);
        StartLevel();
        // Split gives one part more than there are matches, so comparing counts before and after
        // 31 seconds checks for exactly one more bottom banner.
        int banners = log.ToString().Split("banner at BOTTOM").Length;
        Do("wait 31");
        Assert.Equal(banners + 1, log.ToString().Split("banner at BOTTOM").Length);
    }
}
