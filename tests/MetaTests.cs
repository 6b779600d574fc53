/*
 * Checks the game's meta features end to end through the scene harness: rank rewards, the
 * next-rank badge, redeem codes, sound switching, the money counter, ads, analytics events and
 * particle effects. Each test calls Start to build a host and drives it with Run commands such as
 * tap, wait, type and key. It then reads widgets by path and scans the captured console log for
 * reported events. Calling Start a second time rebuilds the scene over the same prefs file, which
 * is how a test checks that a change was saved.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MetaTests : SceneTest
{
    [Fact]
    public void Ranks_ShowProgressAndState_ClaimAddsSavesAndReports()
    {
        Start();
        // Six levels passed is enough for rank 1 (1 level) and rank 2 (5 levels, as the next test
        // shows), but not for rank 3 (13 levels).
        Passed(6);
        Run("tap Views/Home/Ranks");
        Assert.Equal("已完成1/1关卡", TextOf("Views/Rank/Items/Rank1/Process/processText"));
        Assert.Equal("已完成6/13关卡", TextOf("Views/Rank/Items/Rank3/Process/processText"));
        Assert.Equal("toWaitReceive", Trigger("Views/Rank/Items/Rank2"));
        Assert.Equal("toNotFinish", Trigger("Views/Rank/Items/Rank3"));
        Assert.False(Tappable("Views/Rank/Items/Rank3/Claim"));
        // Tapping Claim only opens the reward window; money is added once that window's own Claim
        // is tapped, and the display needs time to count up to 100.
        Run("tap Views/Rank/Items/Rank2/Claim");
        Assert.Equal("100", TextOf("Views/RewardWindow/Money"));
        Assert.Equal(0, Save.Money);
        Run("tap Views/RewardWindow/Claim", "wait 2");
        Assert.Equal("100", TextOf("Money/Value"));
        // Right after claiming, the rank plays toFinishedP.
        Assert.Equal("toFinishedP", Trigger("Views/Rank/Items/Rank2"));
        Assert.Contains("TJGsa.Event title claim=1", log.ToString());
        // A rebuilt scene restores the claimed rank with toFinished, which proves the claim was
        // saved, while rank 1 stays unclaimed.
        Start();
        Run("tap Views/Home/Ranks");
        Assert.Equal("toFinished", Trigger("Views/Rank/Items/Rank2"));
        Assert.Equal("toWaitReceive", Trigger("Views/Rank/Items/Rank1"));
        Assert.False(Tappable("Views/Rank/Items/Rank2/Claim"));
    }

    [Fact]
    public void NextRank_ShowsClampedProgressSpriteAndTappableOnceReached()
    {
        Start();
        Assert.Equal("0/1", TextOf("Views/Home/NextRank/Value"));
        Assert.False(Tappable("Views/Home/NextRank"));
        // Seven levels passed and rank 1 claimed make rank 2 the next rank, and its target of 5
        // caps the shown progress at 5/5 rather than 7/5.
        Passed(7);
        Save.RankRewardUsedState[0] = true;
        // Going to the chapter view and back makes home show the save that was changed directly.
        Run("tap Views/Home/Start", "tap Views/Chapter/Back");
        Assert.Equal("5/5", TextOf("Views/Home/NextRank/Value"));
        Assert.Equal("rank2", Get<Image>("Views/Home/NextRank/Head").sprite.name);
        Assert.True(Tappable("Views/Home/NextRank"));
        // With every rank claimed, the badge stays on the last rank at 13/13 and must log no
        // exception.
        Passed(13);
        Save.RankRewardUsedState = Enumerable.Repeat(true, 3).ToList();
        Run("tap Views/Home/Start", "tap Views/Chapter/Back");
        Assert.Equal("13/13", TextOf("Views/Home/NextRank/Value"));
        Assert.Equal("rank3", Get<Image>("Views/Home/NextRank/Head").sprite.name);
        Assert.DoesNotContain("Exception", log.ToString());
    }

    [Fact]
    public void SecretCodes_EachMessage_RewardOncePerHead()
    {
        Start();
        // Opens the code window, types the code, confirms it and returns the newest visible toast.
        string Enter(string code)
        {
            Run("tap Views/Home/Code", "type Views/Home/CodeWindow/Input " + code, "tap Views/Home/CodeWindow/Sure");
            return Toasts.Last();
        }
        Assert.Equal("请输入兑换码", Enter(""));
        // These codes are rejected: one too short, one with the wrong head, one with a non-digit,
        // and SHIC101000, which the check also refuses; none of them pays out.
        Assert.Equal("兑换码错误", Enter("SHIC10000"));
        Assert.Equal("兑换码错误", Enter("ABCD100001"));
        Assert.Equal("兑换码错误", Enter("SHIC10000x"));
        Assert.Equal("兑换码错误", Enter("SHIC101000"));
        Assert.Equal(0, Save.Money);
        Assert.Equal("取得了100金币", Enter("SHIC100999"));
        // A second code with the SHIC head is refused even though its digits differ, while a new
        // head pays again, so the total is 100 + 200 = 300.
        Assert.Equal("已使用该类型兑换码", Enter("SHIC100000"));
        Assert.Equal("取得了200金币", Enter("TANG200000"));
        Assert.Equal(300, Save.Money);
    }

    [Fact]
    public void Sound_OffAndOn_SavedAnimatorBoolMusicFadesAndReported()
    {
        Start();
        var music = Get<AudioSource>("Managers/Music");
        // The music fades instead of cutting off: 0.2 s after switching off it sits between full
        // and silent, and by 0.6 s it is at 0.
        Run("tap Views/Home/Voice/Off", "wait 0.2");
        Assert.InRange(music.volume, 0.1f, 0.9f);
        Run("wait 0.4");
        Assert.Equal(0, music.volume);
        Assert.False(Get<Animator>("Views/Home/Voice").GetBool("voiceOn"));
        Assert.Contains("TJGsa.Event main_Music changleTo=Off", log.ToString());
        // After a rebuild the saved off setting is read back, so the music stays silent.
        Start();
        Run("wait 1");
        Assert.Equal(0, Get<AudioSource>("Managers/Music").volume);
        Run("tap Views/Home/Voice/On", "wait 0.6");
        Assert.Equal(1, Get<AudioSource>("Managers/Music").volume);
        Assert.True(Get<Animator>("Views/Home/Voice").GetBool("voiceOn"));
        Assert.Contains("\"voiceOn\":true", PlayerPrefs.GetString("SaveData"));
        // Switching off while the music object is inactive must still leave it at 0 once the
        // object is active again.
        Go("Managers/Music").SetActive(false);
        Run("tap Views/Home/Voice/Off");
        Go("Managers/Music").SetActive(true);
        Assert.Equal(0, Get<AudioSource>("Managers/Music").volume);
    }

    [Fact]
    public void Money_GainCountsUpInSteps_SpendShowsAtOnce()
    {
        Start();
        Save.MoneyAddWithEffect(30);
        var shown = new System.Collections.Generic.List<string> { TextOf("Money/Value") };
        // Each show renders one frame and only changed values are kept, so a gain of 30 must pass
        // through exactly 0, 10, 20 and 30; after eleven frames the newest floating gain label
        // reads 10.
        for (int i = 0; i < 60; i++)
        {
            Run("show");
            if (shown.Last() != TextOf("Money/Value")) shown.Add(TextOf("Money/Value"));
            if (i == 10) Assert.Equal("10", Go("Money/Gains").GetComponentsInChildren<Text>().Last().text);
        }
        Assert.Equal(new[] { "0", "10", "20", "30" }, shown);
        // Spending skips the count-up: 30 − 5 shows 25 without another frame.
        Save.Money -= 5;
        Assert.Equal("25", TextOf("Money/Value"));
    }

    [Fact]
    public void Ads_IconTriedUntilShown_ClickAndClose_BannerAndInterstitial_EscapeQuits()
    {
        Start();
        // The icon ad appears within half a second of start; closing it hides the icon and logs a
        // refresh of the icon data.
        Run("wait 0.5");
        Assert.True(Go("Views/AdIcon").activeSelf);
        Assert.Equal("icon", Get<Image>("Views/AdIcon").sprite.name);
        Run("tap Views/AdIcon");
        Assert.Contains("TJMain.OpenIconUrl", log.ToString());
        Run("tap Views/AdIcon/Close", "wait 1");
        Assert.False(Go("Views/AdIcon").activeSelf);
        Assert.Contains("TJMain.FreshAdData: icon", log.ToString());
        Run("tap Views/Home/Start", "wait 20");
        // By now ShowBanner has been logged exactly twice, counted as the number of pieces the log
        // splits into minus one.
        Assert.Equal(2, log.ToString().Split("TJAds.ShowBanner").Length - 1);
        Run("tap Views/Chapter/List/Chapter1");
        // The last log line that mentions Banner must be the removal, so no banner stays up on
        // level select.
        Assert.EndsWith("TJAds.RemoveBanner", log.ToString().Split('\n').Where(l => l.Contains("Banner")).Last().Trim());
        Run("tap Views/LevelSelect/Items/Item1");
        Assert.Contains("TJAds.ShowNormal", log.ToString());
        Run("key escape");
        Assert.True(host.quit);
    }

    [Fact]
    public void Ads_ShowTryConditions_CloseWithAndWithoutBreakingTries()
    {
        Start();
        // TJCfg.adOpen is static and outlives the test, so it is reset in finally.
        try
        {
            // With ads off, ShowTry fails and Show leaves the icon hidden, but Show keeps
            // retrying: once ads are back on, the icon appears within 0.6 s without another call.
            TJCfg.adOpen = false;
            Assert.False(Ads.Instance.ShowTry());
            Ads.Instance.Show();
            Run("wait 1");
            Assert.False(Go("Views/AdIcon").activeSelf);
            TJCfg.adOpen = true;
            Run("wait 0.6");
            Assert.True(Go("Views/AdIcon").activeSelf);
            TJCfg.adOpen = false;
            Ads.Instance.Show();
            // Close(true) stops those retries, so turning ads back on no longer brings the icon
            // back.
            Ads.Instance.Close(true);
            TJCfg.adOpen = true;
            Run("wait 1");
            Assert.False(Go("Views/AdIcon").activeSelf);
        }
        finally { TJCfg.adOpen = true; }
    }

    [Theory]
    [InlineData(GameManager.AdsButtonControl.AlwaysShow, false, true)]
    [InlineData(GameManager.AdsButtonControl.HideWithAdsOn, true, true)]
    [InlineData(GameManager.AdsButtonControl.HideWithAdsOn, false, false)]
    [InlineData(GameManager.AdsButtonControl.AlwaysHide, true, false)]
    public void AdButtons_FollowTheModeAndAdsOn(GameManager.AdsButtonControl mode, bool adOpen, bool shown)
    {
        Start();
        // AlwaysShow shows the help ad button even with ads off, HideWithAdsOn shows it only while
        // ads are on, and AlwaysHide hides it either way.
        GameManager.Instance.adsButtonHideMode = mode;
        TJCfg.adOpen = adOpen;
        try { OpenLevel(1, 1); }
        finally { TJCfg.adOpen = true; }
        Assert.Equal(shown, Go("Views/Game/Help/Ad").activeSelf);
    }

    [Fact]
    public void Analytics_AnalysisUIReportsItsEvent()
    {
        Start();
        Run("tap Views/Home/Start");
        Assert.Contains("[log] TJGsa.Event start", log.ToString());
    }

    [Fact]
    public void Effects_TouchFollowsAndStops_PSControlPlaysAtLeastMinDuring_RectMaskSetsDisSet()
    {
        Start();
        var touch = Get<ParticleSystem>("Managers/TouchPS");
        // The touch effect plays at the touch point and stops on release.
        Run("touch 10 20");
        Assert.True(touch.isPlaying);
        Assert.Equal(new Vector3(10, 20, 0), touch.transform.position);
        Run("release");
        Assert.False(touch.isPlaying);
        Run("tap Views/Home/Start", "show");
        // The rect mask has set _DisSet on the chapter name's rendering material; the two vectors
        // are compared as text.
        Assert.Equal(new Vector4(0, 100, 0, 0).ToString(), Get<Text>("Views/Chapter/List/Chapter1/Name").materialForRendering.GetVector("_DisSet").ToString());
        Run("tap Views/Chapter/List/Chapter1", "tap Views/LevelSelect/Items/Item1");
        PassLevel();
        var effect = Get<PSControl>("Views/Game/PassWindow/Effect");
        // Stop is ignored at first because the effect keeps playing for a minimum time; after 0.5
        // s the same call stops it.
        effect.Stop();
        Assert.True(Get<ParticleSystem>("Views/Game/PassWindow/Effect").isPlaying);
        Run("wait 0.5");
        effect.Stop();
        Assert.False(Get<ParticleSystem>("Views/Game/PassWindow/Effect").isPlaying);
    }
}
