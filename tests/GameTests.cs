using System.Linq;
using People;
using UnityEngine;
using Xunit;

public class GameTests : SceneTest
{
    [Fact]
    public void Start_ShowsBalance_AndProgressMoneySoundCodesComeBack_UntilCleared()
    {
        Start();
        // Passed(3) followed by a restart is expected to give levelState {1,1,1,0}: three passed
        // levels and the fourth open. The code entered adds 200 money, and "TANG" is recorded as
        // used.
        Assert.Equal("0", TextOf("Money/Value"));
        Passed(3);
        Run("tap Views/Home/Code", "type Views/Home/CodeWindow/Input TANG200001", "tap Views/Home/CodeWindow/Sure", "tap Views/Home/Voice/Off");
        Start();
        Assert.Equal("200", TextOf("Money/Value"));
        Assert.Equal(new[] { 1, 1, 1, 0 }, Save.levelState);
        Assert.Equal(new[] { "TANG" }, Save.secretCodeUsed);
        // ClearSaveData resets progress to a single open first level and zero money.
        Assert.False(Save.VoiceOn);
        Run("menu Managers ClearSaveData");
        Start();
        Assert.Equal("0", TextOf("Money/Value"));
        Assert.Equal(new[] { 0 }, Save.levelState);
    }

    [Fact]
    public void FirstDevelopmentStart_Has200PassedLevelsAnd9000Money()
    {
        Start(GameManager.RunMode.Development);
        // Index 200 is the first level that is not passed, so the list holds at least 201 entries.
        Assert.Equal("9000", TextOf("Money/Value"));
        Assert.Equal(200, Save.levelState.Count(s => s == 1));
        Assert.Equal(0, Save.levelState[200]);
    }

    [Fact]
    public void Chapters_ShowProgressAndLock_TapReportsAndOpensLevelSelect()
    {
        // With 12 of chapter 1's 13 levels passed, the chapter shows "12/13" and chapter 2 stays
        // locked and cannot be tapped. Passing the 13th level unlocks chapter 2 but not chapter 3.
        Start();
        Passed(12);
        Run("tap Views/Home/Start");
        Assert.Equal("12/13", TextOf("Views/Chapter/List/Chapter1/Process"));
        Assert.Equal("toLocked", Trigger("Views/Chapter/List/Chapter2"));
        Assert.False(Tappable("Views/Chapter/List/Chapter2"));
        Passed(13);
        Run("tap Views/Chapter/Back", "tap Views/Home/Start");
        Assert.Equal("13/13", TextOf("Views/Chapter/List/Chapter1/Process"));
        Assert.Equal("toUnlocked", Trigger("Views/Chapter/List/Chapter2"));
        Assert.Equal("toLocked", Trigger("Views/Chapter/List/Chapter3"));
        // Tapping an unlocked chapter logs an analytics event and opens level select with that
        // chapter's name.
        Run("tap Views/Chapter/List/Chapter2");
        Assert.Contains("TJGsa.Event chapter chapter=2", log.ToString());
        Assert.True(Go("Views/LevelSelect").activeSelf);
        Assert.Equal("曲江宴饮", TextOf("Views/LevelSelect/Chapter"));
    }

    [Fact]
    public void LevelSelect_PagesAndChaptersClamp_LevelTapReportsAndOpensGame()
    {
        Start();
        // Chapter 1 holds levels 1 to 13 at 12 items per page, so it has 2 pages, and page 2 shows
        // only level 13. Its second item gets the "toDisable" trigger.
        Run("tap Views/Home/Start", "tap Views/Chapter/List/Chapter1");
        Assert.Equal("1/2", TextOf("Views/LevelSelect/Page/Info"));
        Assert.Equal("toUnlocked", Trigger("Views/LevelSelect/Items/Item1"));
        Assert.Equal("toLocked", Trigger("Views/LevelSelect/Items/Item2"));
        // The second PageNext and PagePrev, the ChapterPrev on chapter 1 and the third ChapterNext
        // change nothing: pages clamp to 1..max and chapters to 1..3.
        Assert.False(Tappable("Views/LevelSelect/Items/Item2"));
        Run("tap Views/LevelSelect/PageNext", "tap Views/LevelSelect/PageNext");
        Assert.Equal("2/2", TextOf("Views/LevelSelect/Page/Info"));
        Assert.Equal("13", TextOf("Views/LevelSelect/Items/Item1/Text"));
        Assert.Equal("toDisable", Trigger("Views/LevelSelect/Items/Item2"));
        Run("tap Views/LevelSelect/PagePrev", "tap Views/LevelSelect/PagePrev", "tap Views/LevelSelect/ChapterPrev");
        Assert.Equal("1/2", TextOf("Views/LevelSelect/Page/Info"));
        Assert.Equal("观拜魁星", TextOf("Views/LevelSelect/Chapter"));
        Run("tap Views/LevelSelect/ChapterNext", "tap Views/LevelSelect/ChapterNext", "tap Views/LevelSelect/ChapterNext");
        Assert.Equal("雁塔题名", TextOf("Views/LevelSelect/Chapter"));
        Assert.Equal("1/1", TextOf("Views/LevelSelect/Page/Info"));
        Run("tap Views/LevelSelect/ChapterPrev", "tap Views/LevelSelect/ChapterPrev", "tap Views/LevelSelect/Items/Item1");
        Assert.Contains("TJGsa.Event level level=1", log.ToString());
        Assert.True(Go("Views/Game").activeSelf);
        Assert.Equal("第1关", TextOf("Views/Game/Level"));
    }

    [Fact]
    public void LevelSelect_Rules_RangePagesAndTheCurrentLevelsPage()
    {
        // With 12 levels passed, level select opens on page 2, the page of current level 13,
        // instead of page 1.
        Start();
        Passed(12);
        Run("tap Views/Home/Start", "tap Views/Chapter/List/Chapter1");
        var view = Get<LevelSelectView>("Views/LevelSelect");
        Assert.Equal("2/2", TextOf("Views/LevelSelect/Page/Info"));
        Assert.Equal("toUnlocked", Trigger("Views/LevelSelect/Items/Item1"));
        // Ranges are 1-based and inclusive. Chapter 2 holds the single level 14.
        Assert.Equal(new Vector2Int(1, 13), view.GetCaptherRange(1));
        Assert.Equal(new Vector2Int(14, 14), view.GetCaptherRange(2));
        Assert.Equal(2, view.GetCaptherMaxPage(1));
        Assert.Equal(1, view.GetCaptherMaxPage(3));
        // The CaptherCur setter clamps into 1..3: 9 becomes 3 and 0 becomes 1.
        var state = GameStateManager.Instance;
        state.CaptherCur = 9;
        Assert.Equal(3, state.CaptherCur);
        state.CaptherCur = 0;
        Assert.Equal(1, state.CaptherCur);
        // Each level uses 10 poem lines: for levelCur 3 the indices run from (3-1)*10 = 20 to 29.
        Assert.Equal(new Vector2Int(20, 29), new GameStateManager { levelCur = 3 }.GetCurLevelPoetryIndex());
    }

    [Fact]
    public void Question_ShowsBlanksAndChoices_TapFillsAndGivesBack_RightGoesOn_WrongFails()
    {
        // Level 1 opens on question one with four poem lines, each holding exactly one "(  )"
        // blank, and eight choices that include every answer.
        Start();
        OpenLevel(1, 1);
        Assert.Equal("第一题", TextOf("Views/Game/Number"));
        var lines = TextOf("Views/Game/Poetry").Split("\r\n");
        Assert.Equal(4, lines.Length);
        Assert.All(lines, l => Assert.Single(System.Text.RegularExpressions.Regex.Matches(l, @"\(  \)")));
        var choices = Enumerable.Range(1, 8).Select(i => TextOf($"Views/Game/Input/Choice{i}/Text")).ToList();
        Assert.All(Game.poetryAnswer, a => Assert.Contains(a, choices));
        // A choice goes into the first free slot, fills the first blank and is hidden. Tapping
        // that slot empties it and shows the choice again.
        Run("tap Views/Game/Input/Choice3");
        Assert.Equal(choices[2], TextOf("Views/Game/Input/Slot1/Text"));
        Assert.Contains($"({choices[2]})", TextOf("Views/Game/Poetry").Split("\r\n")[0]);
        Assert.False(Go("Views/Game/Input/Choice3").activeSelf);
        Run("tap Views/Game/Input/Slot1");
        Assert.Equal("", TextOf("Views/Game/Input/Slot1/Text"));
        Assert.True(Go("Views/Game/Input/Choice3").activeSelf);
        // A right answer moves on to question two. A wrong one opens the fail window and stays on
        // the same question.
        Answer();
        Assert.Equal("第二题", TextOf("Views/Game/Number"));
        Answer(right: false);
        Assert.True(Go("Views/Game/FailWindow").activeSelf);
        Assert.Equal("第二题", TextOf("Views/Game/Number"));
    }

    [Fact]
    public void Question_Rules_FixedSeedNumbersSlotsAndTheFirstWrongSlot()
    {
        Start();
        OpenLevel(1, 1);
        var gm = GameManager.Instance;
        // With fixedRandom and the same seed, RetryLevel and GameStart give the same poem and the
        // same choices.
        gm.fixedRandom = true;
        gm.randomSeedPara = 7;
        Run("menu Views/Game RetryLevel");
        var first = TextOf("Views/Game/Poetry");
        var choices = TextOf("Views/Game/Input/Choice1/Text");
        Run("menu Views/Game GameStart");
        Assert.Equal(first, TextOf("Views/Game/Poetry"));
        Assert.Equal(choices, TextOf("Views/Game/Input/Choice1/Text"));
        Assert.Equal("第十题", GameView.NumberToChinese("第10题"));
        Assert.Equal("第三题", GameView.NumberToChinese("第3题"));
        // The blank's position is random, so the check runs 20 times: putting the returned answer
        // back into the blank must give the line back unchanged.
        for (int i = 0; i < 20; i++)
            Assert.Equal("静夜思", Game.Poetry2Space("静夜思", out var answer).Replace("(  )", answer));
        // A slot hidden past the poem's last line is never the next free one.
        var input = Get<GameViewInput>("Views/Game/Input");
        // With grid 0 hidden, the input skips it and fills slot index 1.
        input.enteredGrids[0].SetActive(false);
        input.OnInput(new UnityEngine.UI.Text { text = "c" });
        Assert.Equal(new[] { "", "c" }, input.enteredText.Take(2).Select(t => t.text));
    }

    [Fact]
    public void PassLevel_FinishesOpensNextAddsRewardAndShowsPassWindow()
    {
        Start();
        OpenLevel(1, 1);
        // Passing level 1 pays 10, writes the money into the "SaveData" key and opens level 2 as
        // 0.
        PassLevel();
        Assert.True(Go("Views/Game/PassWindow").activeSelf);
        Assert.Equal("本关奖励:10飞花令", TextOf("Views/Game/PassWindow/Reward"));
        Assert.NotEmpty(TextOf("Views/Game/PassWindow/Tip"));
        Assert.Equal(new[] { 1, 0 }, Save.levelState);
        Assert.Equal(10, Save.Money);
        Assert.Contains("\"money\":10", PlayerPrefs.GetString("SaveData"));
        // GetLevelState is 1-based, and it gives -1 past the end of the list (level 5 of 2
        // entries).
        Assert.Equal(1, Save.GetLevelState(1));
        Assert.Equal(-1, Save.GetLevelState(5));
        // SetLevelState past the end pads the list with zeros: setting level 4 on {1,0} gives
        // {1,0,0,1}.
        Save.SetLevelState(4, 1);
        Assert.Equal(new[] { 1, 0, 0, 1 }, Save.levelState);
    }

    [Fact]
    public void NextLevel_RetryLevel_AndRelive()
    {
        Start(GameManager.RunMode.Development);
        OpenLevel(1, 1);
        Answer();
        Answer(right: false);
        var poem = TextOf("Views/Game/Poetry").Split("\r\n")[1];
        // Reliving through the ad closes the fail window and keeps question two, which uses
        // 题库Data[1], that is (1-1)*10 + (2-1).
        Run("tap Views/Game/FailWindow/Relive/Ad");
        Assert.False(Go("Views/Game/FailWindow").activeSelf);
        Assert.Equal("第二题", TextOf("Views/Game/Number"));
        Assert.Equal(Game.poetry, GameConfig.Instance.题库Data[1].Split(' '));
        Answer(right: false);
        // Retry restarts the same level from question one. Next then loads level 2, whose first
        // question uses 题库Data[10].
        Run("tap Views/Game/FailWindow/Retry");
        Assert.Equal("第一题", TextOf("Views/Game/Number"));
        Assert.Equal("第1关", TextOf("Views/Game/Level"));
        PassLevel();
        Run("tap Views/Game/PassWindow/Next");
        Assert.Equal("第2关", TextOf("Views/Game/Level"));
        Assert.Equal("第一题", TextOf("Views/Game/Number"));
        Assert.Equal(GameConfig.Instance.题库Data[10].Split(' '), Game.poetry);
        Assert.False(Go("Views/Game/PassWindow").activeSelf);
    }

    [Theory]
    [InlineData(GameManager.RunMode.SDKFunc, true)]
    [InlineData(GameManager.RunMode.Development, false)]
    public void DoubleReward_AddsTheRewardOnceMore(GameManager.RunMode mode, bool throughAd)
    {
        Start(mode);
        Passed(0);
        Save.Money = 0;
        // Drives the whole game scene through the SceneTest host: each test calls Start, sometimes
        // sets progress with Passed, then sends Run commands (tap, type, menu, wait), each naming
        // an object by its path. The checks read texts, the last animator trigger, the active
        // flags, the save data, the toasts and the log. Commands run in the order given, so a tap
        // that opens a view must come before the taps inside it. Save data survives a second Start
        // within the same test, as the restart assertions show. The level state is a list in which
        // 1 means passed, 0 means open and a missing entry means locked.
        OpenLevel(1, 1);
        PassLevel();
        // Double adds the 10 reward once more, 10 + 10 = 20, and saves it. Only SDKFunc goes
        // through an ad, which shows in the log as ShowReward.
        Run("tap Views/Game/PassWindow/Double");
        Assert.Equal(20, Save.Money);
        Assert.Equal(throughAd, log.ToString().Contains("ShowReward"));
        Assert.Contains("\"money\":20", PlayerPrefs.GetString("SaveData"));
    }

    [Theory]
    [InlineData(GameManager.RunMode.SDKFunc, true)]
    [InlineData(GameManager.RunMode.Development, false)]
    public void AdMoney_Pays50_SavedAcrossARestart(GameManager.RunMode mode, bool throughAd)
    {
        Start(mode);
        int before = Save.Money;
        // The money text shows the 50 only after "wait 2", and the amount is still there after a
        // restart.
        Run("tap Views/Home/AdMoney", "wait 2");
        Assert.Equal((before + 50).ToString(), TextOf("Money/Value"));
        Assert.Equal(throughAd, log.ToString().Contains("ShowReward"));
        Start(mode);
        Assert.Equal(before + 50, Save.Money);
    }

    [Fact]
    public void HelpAndRelive_ForMoneyOrAnAd()
    {
        Start();
        OpenLevel(1, 1);
        // Help costs 30. With 0 money it shows the "飞花令不够" toast, charges nothing and leaves the
        // help window closed.
        Run("tap Views/Game/Help/Coin");
        Assert.Equal("30", TextOf("Views/Game/Sure/Price"));
        Run("tap Views/Game/Sure/Yes");
        Assert.Contains("飞花令不够", Toasts);
        Assert.Equal(0, Save.Money);
        Assert.False(Go("Views/Game/HelpWindow").activeSelf);
        Save.Money = 100;
        // With 100 money, help takes 30 (leaving 70) and shows the whole poem joined by CRLF.
        Run("tap Views/Game/Help/Coin", "tap Views/Game/Sure/Yes");
        Assert.Equal(70, Save.Money);
        Assert.Equal(string.Join("\r\n", Game.poetry), TextOf("Views/Game/HelpWindow/Text"));
        Assert.Contains("TJGsa.Event tips_coin", log.ToString());
        // Help through the ad opens the window without charging.
        Run("tap Views/Game/HelpWindow/Close", "tap Views/Game/Help/Ad");
        Assert.True(Go("Views/Game/HelpWindow").activeSelf);
        Assert.Contains("TJGsa.Event tips_video", log.ToString());
        Answer(right: false);
        // Reliving for money costs 50 (70 - 50 = 20), closes the fail window and empties the
        // slots.
        Run("tap Views/Game/FailWindow/Relive/Coin");
        Assert.Equal("50", TextOf("Views/Game/Sure/Price"));
        Run("tap Views/Game/Sure/Yes");
        Assert.Equal(20, Save.Money);
        Assert.False(Go("Views/Game/FailWindow").activeSelf);
        Assert.Equal("", TextOf("Views/Game/Input/Slot1/Text"));
        Assert.Contains("TJGsa.Event relive_coin", log.ToString());
    }

    [Fact]
    public void Tips_ARandomTipSplitIntoLinesAtEitherComma()
    {
        Start();
        // A single tip makes the random pick certain. Both the ASCII and the full-width comma
        // split it, and each line but the last ends with a full-width comma.
        GameConfig.Instance.失败tipsData = new[] { "甲,乙，丙" };
        OpenLevel(1, 1);
        Answer(right: false);
        Assert.Equal("甲，\r\n乙，\r\n丙", TextOf("Views/Game/FailWindow/Tip"));
    }

    [Fact]
    public void Navigation_OneViewAtATime_BackClosesAWindowFirst()
    {
        Start(GameManager.RunMode.Development);
        string[] views = { "Home", "Chapter", "LevelSelect", "Game", "Rank" };
        string Open() => string.Join(",", views.Where(v => Go("Views/" + v).activeSelf));
        Run("tap Views/Home/Start");
        Assert.Equal("Chapter", Open());
        Run("tap Views/Chapter/List/Chapter1");
        Assert.Equal("LevelSelect", Open());
        Run("tap Views/LevelSelect/Back");
        Assert.Equal("Chapter", Open());
        // Back first closes an open help window and stays in Game. Only the next Back leaves for
        // LevelSelect.
        Run("tap Views/Chapter/List/Chapter1", "tap Views/LevelSelect/Items/Item1", "tap Views/Game/Help/Ad", "tap Views/Game/Back");
        Assert.False(Go("Views/Game/HelpWindow").activeSelf);
        Assert.Equal("Game", Open());
        Run("tap Views/Game/Back");
        Assert.Equal("LevelSelect", Open());
        Run("tap Views/LevelSelect/Items/Item1", "tap Views/Game/Help/Ad", "tap Views/Game/HelpWindow/Close");
        Assert.False(Go("Views/Game/HelpWindow").activeSelf);
        Run("tap Views/Game/Back");
        Assert.Equal("LevelSelect", Open());
    }

    [Fact]
    public void Toast_IsShownThenRemovedByItsPeopleChain()
    {
        Start();
        // The toast is gone after 3 seconds, leaving exactly one transform under the Toasts object
        // besides its own.
        Run("menu Managers Test");
        Assert.Equal(new[] { "SSS" }, Toasts);
        Run("wait 3");
        Assert.Empty(Toasts);
        Assert.Single(Go("Views/Toasts").GetComponentsInChildren<Transform>().Skip(1));
    }

    [Fact]
    public void EditorMenu_EachContextMenuRuns()
    {
        Start();
        // UnlockAll makes the level state 300 entries long.
        Run("menu Views/LevelSelect UnlockAll");
        Assert.Equal(300, Save.levelState.Count);
        Run("menu Money TestE", "wait 2");
        Assert.Equal("10", TextOf("Money/Value"));
        Run("menu Views/Home/Voice Off");
        Assert.False(Save.VoiceOn);
        Run("menu Views/Home/Voice On");
        Assert.True(Save.VoiceOn);
        OpenLevel(1, 1);
        Run("menu Views/Game NextLevel");
        Assert.Equal("第2关", TextOf("Views/Game/Level"));
        // One character of the five-character line becomes the four-character "(  )", so the text
        // is 5 - 1 + 4 = 8 characters long.
        Game.poetry = new[] { "白日依山尽" };
        Run("menu Views/Game poetry2ShowChars");
        Assert.Contains("(  )", TextOf("Views/Game/Poetry"));
        Assert.Equal(8, TextOf("Views/Game/Poetry").Length);
        // RetryLevel and GameStart keep the current level, which is 2 after NextLevel.
        Run("menu Views/Game RetryLevel", "menu Views/Game GameStart");
        Assert.Equal("第2关", TextOf("Views/Game/Level"));
        // Launch on the pass window's effect hides the pass window.
        Run("menu Views/Game/PassWindow/Effect Launch");
        Assert.False(Go("Views/Game/PassWindow").activeSelf);
        Run("menu Managers Test");
        Assert.Contains("SSS", Toasts);
    }
}
