/*
 * Level select screen that pages twelve levels at a time within the chapter held by
 * GameStateManager. Chapter bounds come from the cumulative LevelRange values, and each slot's
 * animator trigger comes from SaveData.GetLevelState. OnEnable jumps to the page holding the first
 * level with state 0. Chapter and page buttons change their number and redraw through FreshToPage,
 * which clamps the page first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectView : MonoBehaviour
{
    public Text chapterText;

    [ArrayEx]//每页内容显示
    public Animator[] pageItems;
    private int everypageCount=12;
    public int pageNumberCur = 0;

    public Animator pageControl;

    public Text pageInfo;

    /// <summary>
    /// Parses the slot text set by FreshToPage, which holds only the level number.
    /// </summary>
    public void ClickLevel(Text text)
    {
        GameStateManager.Instance.SetLevelCur(int.Parse(text.text));
        TJGsa.Event(new TJGsa.Param
        {
            id = "level",
            dic = new Dictionary<string, string>{ { "level", text.text } }
        });
    }

    private void OnEnable()
    {
        FreshCapther();
        //自动显示进度
        int v = GameManager.Instance.saveData.levelState.FindIndex(q => q == 0);
        // v is a zero-based index, so its level is v+1; -1 means no level has state 0.
        var range =GetCaptherRange(GameStateManager.Instance.captherCur);
        if (v <= range.y)
        {
            // Gives the page of level v+1; index 13 in a chapter starting at 1 gives ceil(14/12) =
            // 2. A result of 0 or less, as for v = -1, is raised to 1 by FreshToPage, and if v
            // lies past this chapter the previous page number stays.
            pageNumberCur = Mathf.CeilToInt((float)(v + 2 - range.x) / everypageCount);
        }
        FreshToPage();
 
    }
    void FreshCapther()
    {
        // Chapters beyond 3 keep whatever title was shown before.
        switch (GameStateManager.Instance.CaptherCur)
        {
            case 1:
                chapterText.text = "观拜魁星";
                break;
            case 2:
                chapterText.text = "曲江宴饮";
                break;
            case 3:
                chapterText.text = "雁塔题名";
                break;
        }
    }

    //章节跳转按钮
    public void CaptherF()
    {
        // The property stops at the first and last chapter, and the page resets to 1.
        GameStateManager.Instance.CaptherCur++;
        pageNumberCur = 1;
        FreshCapther();
        FreshToPage();
    }
    public void CaptherB()
    {
        GameStateManager.Instance.CaptherCur--;
        pageNumberCur = 1;
        FreshCapther();
        FreshToPage();
    }
    //章节页控制按钮
    public void PageF()
    {
        pageNumberCur++;
        FreshToPage();
    }
    public void PageB()
    {
        pageNumberCur--;
        FreshToPage();
    }

    //显示进度,跳转界面的页面信息情况
    public void FreshToPage()
    {
        int maxPage = GetCaptherMaxPage(GameStateManager.Instance.CaptherCur);
        //防止逻辑异常
        if (pageNumberCur < 1)
        {
            pageNumberCur = 1;
        }
        else if (pageNumberCur > maxPage)
        {
            pageNumberCur = maxPage;
        }

        int beginLevelOffset;//返回的第一个关卡是第几关卡用于显示


        var nowPage = GetLevelsDataFromCaptherAndPage(GameStateManager.Instance.CaptherCur, pageNumberCur,out beginLevelOffset);


        Vector3 scaleUnder100 = Vector3.one * 1.5f;
        Vector3 scaleFrom100 = Vector3.one * 1.1f;
        for (int i = 0; i < nowPage.Count; i++)
        {
            string str=string.Empty ;
            switch (nowPage[i])
            {
                case -1://锁定
                    str = "toLocked";
                    break;
                case 0://当前关卡
                    str = "toUnlocked";
                    break;
                case 1://完成过的关卡
                    str = "toFinished";
                    break;
            }
            pageItems[i].SetTrigger(str);
            int levelNumber = beginLevelOffset + i;
            var text=pageItems[i].GetComponentInChildren<Text>();
            text.text = levelNumber.ToString();
            // Three-digit level numbers get the smaller scale.
            if (levelNumber >= 100)
            {
                text.transform.localScale = scaleFrom100;
            }
            else
            {
                text.transform.localScale = scaleUnder100;
            }
            
        }

        // Hides slots past the last level of a short final page; page 3 of a 30-level chapter
        // fills 6 slots and disables the other 6.
        if (nowPage.Count< pageItems.Length)
        {
            for (int i = nowPage.Count; i < pageItems.Length; i++)
            {
                pageItems[i].SetTrigger("toDisable");
            }
        }


        //翻页显示
        pageControl.SetTrigger("toFresh");

        pageInfo.text = $"{pageNumberCur}/{maxPage}";
    }


    //返回关卡数组,起始关卡次序
    public List<int> GetLevelsDataFromCaptherAndPage(int capther, int page, out int beginLevelOffset)
    {
        Vector2Int range = GetCaptherRange(capther);
        // First level of the page; chapter start 61 and page 2 give 73, and the end, 84, is cut to
        // the chapter's last level.
        int v = (range.x + ((page-1) * everypageCount));
        int e = (v + (everypageCount-1));
        //防止超过范围
        e = (e> range.y) ? range.y : e;

        List<int> record = new List<int>();
        var sa= GameManager.Instance.saveData;
        for (int i = v; i <= e; i++)
        {
            record.Add(sa.GetLevelState(i));
        }
        beginLevelOffset = v;
        return record;
    }

    //输入章节返回章节涉及的关卡范围
    public Vector2Int GetCaptherRange(int capther)
    {
        // Chapter 1 runs from 1 to LevelRange[0]; with LevelRange values 60 and 120, chapter 2
        // runs from 61 to 120.
        GameManager.ChapterStr[] chapStrs = GameManager.Instance.chapterStrs;
        int a = chapStrs[capther - 1].LevelRange;
        int b = capther<2? 1 : chapStrs[capther - 2].LevelRange+1;
        return new Vector2Int(b, a);
    }

    //输入章节返回章节页数
    public int GetCaptherMaxPage(int capther)
    {
        var range = GetCaptherRange(capther);
        // A 60-level chapter has 5 pages; 61 levels would give 6.
        int v = Mathf.CeilToInt((float)(range.y - range.x + 1) / everypageCount) ;
        return v;
    }

    [ContextMenu("UnlockAll")]
    public void UnlockAll()
    {
        // Pads levelState to 300 with 0, so GetLevelState reports those levels as unlocked rather
        // than -1; nothing is saved here.
        List<int> levels = GameManager.Instance.saveData.levelState;
        while (levels.Count < 300)
        {
            levels.Add(0);
        }
    }
}
