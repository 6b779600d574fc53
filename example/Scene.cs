/*
 * Assembles the whole playable scene in code for the host. Build makes three roots, Managers,
 * Money and Views, each inactive. It adds every component under them, fills inspector fields and
 * adds button and event listeners, and only then activates the roots in that order. The small
 * helpers create objects and listeners; View and Controlled give each Animator a controller
 * delegate that acts on the triggers it receives. Text data comes from files in a Data folder
 * beside the executable.
 */
using System;
using System.IO;
using System.Linq;
using People;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The game's scene as the editor would hold it: objects, inspector values, wired buttons and events,
/// and the animator controllers' effects. Roots are built inactive, then activated, managers first.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Objects built under one of the inactive roots stay inactive in the hierarchy, so
    /// AddComponent does not wake them; Awake and OnEnable come when Build activates the root. A
    /// null parent makes a root, and active false switches the object off before it is parented.
    /// </summary>
    static GameObject Go(string name, Transform parent, bool active = true)
    {
        var g = new GameObject(name);
        if (!active) g.SetActive(false);
        g.transform.SetParent(parent, false);
        return g;
    }

    static T Add<T>(string name, Transform parent, bool active = true) where T : Component => Go(name, parent, active).AddComponent<T>();

    static Text Txt(string name, Transform parent, string text = "")
    {
        var t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    /// <summary>
    /// Listeners are added in the order given, and a tap calls them in that order.
    /// </summary>
    static Button Btn(string name, Transform parent, params UnityAction[] calls)
    {
        var b = Add<Button>(name, parent);
        foreach (var c in calls) b.onClick.AddListener(c);
        return b;
    }

    static UnityEvent Ev(params UnityAction[] calls)
    {
        var e = new UnityEvent();
        foreach (var c in calls) e.AddListener(c);
        return e;
    }

    /// <summary>An animator whose controller sets the object's button tappable only on the given triggers.</summary>
    static Animator Controlled(GameObject g, Button button, params string[] tappableOn)
    {
        var a = g.AddComponent<Animator>();
        a.controller = (_, trigger) => button.interactable = tappableOn.Contains(trigger);
        return a;
    }

    /// <summary>
    /// The Back child's Button calls Enter on tap; onNull, when given, is added to OnNullOpea.
    /// </summary>
    static BackItemRemember Back(Transform view, string normalName, UnityAction onNull = null)
    {
        var back = Go("Back", view).AddComponent<BackItemRemember>();
        back.NormalName = normalName;
        if (onNull != null) back.OnNullOpea.AddListener(onNull);
        back.gameObject.AddComponent<Button>().onClick.AddListener(back.Enter);
        return back;
    }

    /// <summary>An ad button: its AdsRewardUI runs AdsThenEv after the rewarded ad (at once in Development).</summary>
    static AdsRewardUI AdReward(string name, Transform parent)
    {
        var ad = Go(name, parent).AddComponent<AdsRewardUI>();
        ad.gameObject.AddComponent<AdsButtonControl>();
        ad.gameObject.AddComponent<Button>().onClick.AddListener(ad.AdsThen);
        return ad;
    }

    /// <summary>
    /// Reads from a Data folder under the application's base directory; a missing file makes
    /// File.ReadAllText throw and stops Build.
    /// </summary>
    static string Data(string file) => File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", file));

    public static void Build(GameManager.RunMode runMode)
    {
        var managersGo = Go("Managers", null, false);
        var moneyGo = Go("Money", null, false);
        var viewsGo = Go("Views", null, false);
        Transform managers = managersGo.transform, views = viewsGo.transform;

        // Managers
        var gm = managersGo.AddComponent<GameManager>();
        gm.runMode = runMode;
        gm.adsButtonHideMode = GameManager.AdsButtonControl.HideWithAdsOn;
        gm.usuallyChars = new TextAsset(Data("usuallyChars.txt"));
        // Each pair becomes one ChapterStr, with the first number as LevelRange and the second as
        // reward: (14, 20) gives LevelRange 14 and reward 20.
        gm.chapterStrs = new[] { (13, 10), (14, 20), (15, 30) }.Select(c => new GameManager.ChapterStr { LevelRange = c.Item1, reward = c.Item2 }).ToArray();
        gm.saveData.levelState.Add(0);
        gm.saveData.VoiceOn = true;
        var config = managersGo.AddComponent<GameConfig>();
        // One entry per non-empty line: Trim also drops the carriage return of CRLF line ends, and
        // blank lines are left out.
        config.题库Data = Data("poetry.txt").Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
        config.过关tipsData = new[] { "恭喜过关,再接再厉", "妙笔生花，诗情满怀,更上一层楼" };
        config.失败tipsData = new[] { "差之毫厘,谬以千里", "熟读唐诗三百首，不会作诗也会吟" };
        var state = managersGo.AddComponent<GameStateManager>();
        state.levelCur = 1;
        var index = managersGo.AddComponent<IndexManager>();
        var showInfo = managersGo.AddComponent<ShowInfo>();
        var moneyGot = managersGo.AddComponent<MoneyGotEffect>();
        var ads = managersGo.AddComponent<Ads>();
        var touch = managersGo.AddComponent<TouchEffect>();
        touch.ps = Go("TouchPS", managers).AddComponent<ParticleSystem>();
        touch.cc = Add<Camera>("Camera", managers);
        Add<AudioControl>("Music", managers).PlayOnEnable = true;

        // Money on screen, with the templates of its gain effects
        var money = moneyGo.AddComponent<Money>();
        moneyGo.AddComponent<Animator>();
        money.text = Txt("Value", moneyGo.transform, "0");
        money.posA = Go("From", moneyGo.transform).transform;
        // posA sits 100 units below Money's own position.
        money.posA.localPosition = new Vector3(0, -100, 0);
        // Both gain texts start inactive, so Screen lists them only after something activates
        // them.
        money.effectText = Txt("Gain", Go("Gains", moneyGo.transform).transform);
        money.effectText.gameObject.SetActive(false);
        money.effectText2 = Txt("Total", Go("Totals", moneyGo.transform).transform);
        money.effectText2.gameObject.SetActive(false);

        // Views
        var viewManager = viewsGo.AddComponent<ViewManager>();
        // Views other than Home start inactive; a toClose trigger on a view's animator deactivates
        // that view.
        Animator View(string name, bool active = false)
        {
            var a = Go(name, views, active).AddComponent<Animator>();
            a.controller = (x, trigger) => { if (trigger == "toClose") x.gameObject.SetActive(false); };
            return a;
        }
        // Show("Chapter") makes a listener that calls ShowSingleView("Chapter") when the button is
        // tapped, not when Show is called.
        UnityAction Show(string name) => () => viewManager.ShowSingleView(name);

        // Home
        var home = View("Home", true);
        Transform homeT = home.transform;
        var homeAds = home.gameObject.AddComponent<AdsNormalUI>();
        homeAds.hutui = true;
        var analysis = Go("Start", homeT).AddComponent<AnalysisUI>();
        var start = analysis.gameObject.AddComponent<Button>();
        // The analysis event is sent before the Chapter view is asked for, because listeners run
        // in the order they were added.
        start.onClick.AddListener(() => analysis.TriggerEvent("start"));
        start.onClick.AddListener(Show("Chapter"));
        Btn("Ranks", homeT, Show("Rank"));
        var voice = Go("Voice", homeT).AddComponent<Voice>();
        voice.gameObject.AddComponent<Animator>();
        Btn("On", voice.transform, voice.On);
        Btn("Off", voice.transform, voice.Off);
        var codeWindow = Go("CodeWindow", homeT, false);
        var secret = codeWindow.AddComponent<SecretCode>();
        secret.codeStrs = new[]
        {
            new SecretCode.CodeStr { head = "SHIC", range = new Vector2Int(100000, 100999), moneyReward = 100 },
            new SecretCode.CodeStr { head = "TANG", range = new Vector2Int(200000, 200999), moneyReward = 200 },
        };
        Txt("Title", codeWindow.transform, "兑换码");
        var codeInput = Add<InputField>("Input", codeWindow.transform);
        // EnterCode gets the InputField itself, so it reads whatever text the field holds at tap
        // time, such as the text set by type Views/Home/CodeWindow/Input.
        Btn("Sure", codeWindow.transform, () => secret.EnterCode(codeInput));
        Btn("Close", codeWindow.transform, () => codeWindow.SetActive(false));
        Btn("Code", homeT, () => codeWindow.SetActive(true));
        var nextRank = Go("NextRank", homeT).AddComponent<NextRankProcess>();
        nextRank.gameObject.AddComponent<Button>().onClick.AddListener(Show("Rank"));
        nextRank.headInfo = Add<Image>("Head", nextRank.transform);
        nextRank.processValue = Txt("Value", nextRank.transform);
        var adMoney = AdReward("AdMoney", homeT);
        adMoney.AdsThenEv.AddListener(() => adMoney.AddMoney(50));
        home.gameObject.AddComponent<People_T_Enable>();
        home.gameObject.AddComponent<PeopleEvent>().events.AddListener(nextRank.Fresh);

        // Chapter
        var chapter = View("Chapter");
        var chapterAds = chapter.gameObject.AddComponent<AdsNormalUI>();
        chapterAds.banner = true;
        var list = Go("List", chapter.transform);
        list.AddComponent<RectMaskEx>();
        string[] chapterNames = { "观拜魁星", "曲江宴饮", "雁塔题名" };
        for (int i = 1; i <= 3; i++)
        {
            var item = Go("Chapter" + i, list.transform).AddComponent<ChapterItem>();
            item.ChapterIndex = i;
            // A copy per pass: the for variable i is one variable for the whole loop, so a lambda
            // capturing it would see 4 after the loop; c keeps 1, 2 or 3.
            int c = i;
            var b = item.gameObject.AddComponent<Button>();
            // A tap runs AnalysisOnClick, then selects chapter c, then shows the level select
            // view.
            b.onClick.AddListener(item.AnalysisOnClick);
            b.onClick.AddListener(() => state.SetCapther(c));
            b.onClick.AddListener(Show("LevelSelect"));
            Controlled(item.gameObject, b, "toUnlocked");
            Txt("Name", item.transform, chapterNames[i - 1]);
            item.processText = Txt("Process", item.transform);
        }
        Back(chapter.transform, "Home");

        // Level select
        var levelSelect = View("LevelSelect");
        Transform ls = levelSelect.transform;
        var lsv = levelSelect.gameObject.AddComponent<LevelSelectView>();
        lsv.chapterText = Txt("Chapter", ls);
        var items = Go("Items", ls).transform;
        // Twelve items, Item1 to Item12. Each tap passes that item's own Text to ClickLevel before
        // the Game view is shown, and the item is tappable after a toUnlocked or toFinished
        // trigger.
        lsv.pageItems = Enumerable.Range(1, 12).Select(i =>
        {
            var g = Go("Item" + i, items);
            var text = Txt("Text", g.transform);
            var b = g.AddComponent<Button>();
            b.onClick.AddListener(() => lsv.ClickLevel(text));
            b.onClick.AddListener(Show("Game"));
            return Controlled(g, b, "toUnlocked", "toFinished");
        }).ToArray();
        lsv.pageControl = Go("Page", ls).AddComponent<Animator>();
        lsv.pageInfo = Txt("Info", lsv.pageControl.transform);
        Btn("PagePrev", ls, lsv.PageB);
        Btn("PageNext", ls, lsv.PageF);
        Btn("ChapterPrev", ls, lsv.CaptherB);
        Btn("ChapterNext", ls, lsv.CaptherF);
        Back(ls, "Chapter");

        // Game
        var game = View("Game");
        Transform gt = game.transform;
        var gameView = game.gameObject.AddComponent<GameView>();
        game.gameObject.AddComponent<AdsNormalUI>().insertOnEnable = true;
        gameView.levelText = Txt("Level", gt);
        gameView.poetryNumberText = Txt("Number", gt);
        gameView.poetryText = Txt("Poetry", gt);
        var input = Go("Input", gt).AddComponent<GameViewInput>();
        // Sized to 8 before the loops fill them, with slot i at index i.
        input.enteredGrids = new GameObject[8];
        input.enteredText = new Text[8];
        input.charsText = new Text[8];
        for (int i = 0; i < 8; i++)
        {
            var slot = Go("Slot" + (i + 1), input.transform);
            var slotText = Txt("Text", slot.transform);
            // Tapping a slot hands its Text to CancleInputedChar; slot and slotText are declared
            // inside the loop body, so each lambda keeps its own.
            slot.AddComponent<Button>().onClick.AddListener(() => input.CancleInputedChar(slotText));
            input.enteredGrids[i] = slot;
            input.enteredText[i] = slotText;
        }
        for (int i = 0; i < 8; i++)
        {
            var choice = Go("Choice" + (i + 1), input.transform);
            var choiceText = Txt("Text", choice.transform);
            var b = choice.AddComponent<Button>();
            // The choice hides itself first, then OnInput receives its Text.
            b.onClick.AddListener(() => choice.SetActive(false));
            b.onClick.AddListener(() => input.OnInput(choiceText));
            input.charsText[i] = choiceText;
        }

        var sureGo = Go("Sure", gt, false);
        var sure = sureGo.AddComponent<CostMoneySureWindow>();
        Txt("Title", sureGo.transform, "花费飞花令");
        sure.moneyText = Txt("Price", sureGo.transform);
        // Yes runs Sure and then hides the window; No only hides it.
        Btn("Yes", sureGo.transform, sure.Sure, () => sureGo.SetActive(false));
        Btn("No", sureGo.transform, () => sureGo.SetActive(false));

        var helpWindow = Go("HelpWindow", gt, false);
        gameView.HelpWindow2Text = Txt("Text", helpWindow.transform);
        var helpClose = Btn("Close", helpWindow.transform);
        // The help window's Close button and the Back button both call back.Enter; the listener
        // given as onNull hides the help window.
        var back = Back(gt, "LevelSelect", () => helpWindow.SetActive(false));
        helpClose.onClick.AddListener(back.Enter);

        // Every CostUI shares the one Sure window. Its Coin button passes the price given here, 30
        // for Help and 50 for Relive, and its Ad button carries an AdsButtonControl.
        CostUI Cost(string name, Transform parent, CostUI.Func func, int price)
        {
            var cost = Go(name, parent).AddComponent<CostUI>();
            cost.func = func;
            cost.costMoneySureWindow = sure;
            Btn("Coin", cost.transform, () => cost.TriggerCostMoney(price));
            Btn("Ad", cost.transform, cost.TriggerCostAds).gameObject.AddComponent<AdsButtonControl>();
            return cost;
        }
        // Opening help also calls SetNullOnce on the Game view's Back.
        Cost("Help", gt, CostUI.Func.ShowHelp, 30).ShowHelp.AddListener(() => { helpWindow.SetActive(true); back.SetNullOnce(); });

        var pass = Go("PassWindow", gt, false);
        gameView.passLevelRewardText = Txt("Reward", pass.transform);
        Add<Text>("Tip", pass.transform).gameObject.AddComponent<TextRandomFromData>().typeData = TextRandomFromData.TypeData.过关;
        var effect = Go("Effect", pass.transform);
        effect.AddComponent<ParticleSystem>();
        var ps = effect.AddComponent<PSControl>();
        var launch = effect.AddComponent<People_T_Event>();
        effect.AddComponent<PeopleDelay>().randomRange = new Vector2(1, 1);
        effect.AddComponent<PeopleEvent>().events.AddListener(ps.Stop);
        Btn("Next", pass.transform, gameView.NextLevel);
        AdReward("Double", pass.transform).AdsThenEv.AddListener(gameView.DoubleReward);

        var fail = Go("FailWindow", gt, false);
        Add<Text>("Tip", fail.transform).gameObject.AddComponent<TextRandomFromData>().typeData = TextRandomFromData.TypeData.失败;
        Btn("Retry", fail.transform, gameView.RetryLevel);
        Cost("Relive", fail.transform, CostUI.Func.Relive, 50).Relive.AddListener(gameView.RetryPoetry);

        gameView.GameInitDisable = new[] { sureGo, helpWindow, pass, fail };
        // Both the level start event and the game refresh event run InputInit.
        gameView.OnLevelInit = Ev(input.InputInit);
        gameView.OnGameFresh = Ev(input.InputInit);
        gameView.OnGameFoward = Ev(gameView.FreshGameWithPoetry);
        gameView.OnGameFail = Ev(() => fail.SetActive(true));
        // Finishing shows the pass window, plays its particle system and calls Launch, in that
        // order; the PeopleEvent on Effect stops the particles.
        gameView.OnGameFinish = Ev(() => pass.SetActive(true), ps.Play, launch.Launch);

        // Rank
        var rank = View("Rank");
        var rankView = rank.gameObject.AddComponent<GameRankView>();
        index.gameRankView = rankView;
        // needLevelCounts and rewardDatas are read by index below: Rank2 gets ProcessNeed 5,
        // Reward 100 and the text 100飞花令.
        rankView.needLevelCounts = new[] { 1, 5, 13 };
        rankView.rewardDatas = new[] { 50, 100, 200 };
        rankView.rankSprites = Enumerable.Range(1, 3).Select(i => new Sprite { name = "rank" + i }).ToArray();
        var rankItems = Go("Items", rank.transform).transform;
        rankView.itemIns = Enumerable.Range(0, 3).Select(i =>
        {
            var item = Go("Rank" + (i + 1), rankItems).AddComponent<GameRankItem>();
            item.ProcessNeed = rankView.needLevelCounts[i];
            item.Reward = rankView.rewardDatas[i];
            Txt("processText", Go("Process", item.transform).transform);
            item.RewardText = Txt("Reward", item.transform, item.Reward + "飞花令");
            Controlled(item.gameObject, Btn("Claim", item.transform, item.Claim), "toWaitReceive");
            return item;
        }).ToArray();
        Back(rank.transform, "Home");
        viewManager.SingleViews = new[] { home, chapter, levelSelect, game, rank };

        // Windows and effects over the views
        moneyGot.effectIns = Go("RewardWindow", views, false);
        moneyGot.moneyText = Txt("Money", moneyGot.effectIns.transform);
        Btn("Claim", moneyGot.effectIns.transform, moneyGot.Claim, () => moneyGot.effectIns.SetActive(false));
        // The ad icon starts inactive; tapping it calls ads.Click, and its Close child calls
        // ads.Close(true).
        ads.icon = Add<Image>("AdIcon", views, false);
        ads.icon.gameObject.AddComponent<Button>().onClick.AddListener(ads.Click);
        Btn("Close", ads.icon.transform, () => ads.Close(true));
        // The toast is an inactive template under Toasts, handed to ShowInfo as perfab.
        var toast = Go("Toast", Go("Toasts", views).transform, false);
        showInfo.perfab = toast;
        toast.AddComponent<Text>();
        toast.AddComponent<People_T_Enable>();
        toast.AddComponent<PeopleDelay>().randomRange = new Vector2(2, 2);
        toast.AddComponent<PeopleDestroy>();

        // Each SetActive wakes that whole root at once, Awake for all its components and then
        // OnEnable. Everything under Managers therefore has both before the components under Money
        // or Views get either; Start waits for the host's first frame.
        managersGo.SetActive(true);
        moneyGo.SetActive(true);
        viewsGo.SetActive(true);
    }
}
