/*
 * Scene-persistent owner of the player's save and of game-wide settings. Awake fills saveData from
 * the JSON stored in PlayerPrefs, or on a first run in Development mode seeds levels and money. It
 * then parses the common-characters text into rows of tokens and pads the rank reward flags to the
 * number of rank items. SaveData raises VoiceChange and MoneyChange so UI can follow its values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class GameManager : SingleMonoDontDestroyOnLoad<GameManager>
{
    /// <summary>
    /// Level states are stored at index level minus one; the level screen reads 0 as current, 1 as
    /// finished and a missing entry as locked.
    /// </summary>
    [Serializable]
    public class SaveData
    {
        public event Action VoiceChange;
        [SerializeField]//存储 外部使用voice属性
        private bool voiceOn;
        public bool VoiceOn
        {
            set
            {
                voiceOn = value;
                VoiceChange?.Invoke();
            }
            get
            {
                return voiceOn;
            }
        }
        [SerializeField]//存储 外部使用Money属性
        private int money;
        public int Money
        {
            set
            {
                money = value;
                MoneyChange?.Invoke(false);
            }
            get
            {
                return money;
            }
        }
        /// <summary>
        /// Writes the field directly, so only MoneyChange(true) is raised and the Money display
        /// animates the gain instead of just rewriting its label.
        /// </summary>
        public void MoneyAddWithEffect(int v)
        {
            money = money + v;
            MoneyChange?.Invoke(true);
        }
        public event Action<bool> MoneyChange;
        
        public List<int> levelState;
        public List<bool> RankRewardUsedState;
        public List<string> secretCodeUsed;
        /// <summary>
        /// Levels are 1-based: level 1 reads index 0, and any level past the end of the list
        /// returns -1.
        /// </summary>
        public int GetLevelState(int l)
        {
            l--;
            if (levelState.Count > l)
            {
                return levelState[l];
            }
            return -1;
        }
        /// <summary>
        /// Pads with 0 up to the target index; setting level 5 on a 3-entry list adds two entries,
        /// then writes index 4.
        /// </summary>
        public void SetLevelState(int l, int state)
        {
            l--;
            while (l >= levelState.Count)
            {
                levelState.Add(0);
            }
            levelState[l] = state;
        }
        public void Save()
        {
            PlayerPrefs.SetString("SaveData", JsonUtility.ToJson(GameManager.Instance.saveData));
        }
    }

    public SaveData saveData;

    //随机种子参与游戏制作流程
    public bool fixedRandom;

    [ConditionHideBool("fixedRandom",false,null)]
    public int randomSeedPara;

    public enum RunMode
    {
        SDKFunc,
        Development
    }
    public enum AdsButtonControl
    {
        AlwaysShow,
        HideWithAdsOn,
        AlwaysHide
    }

    [Tooltip("Development模式下 广告按钮直接发放奖励 并且新玩家会有大量初始资源")]
    public RunMode runMode;
    public AdsButtonControl adsButtonHideMode;
    public bool AdsOn
    {
        get {
            return TJCfg.adOpen;
        }
    }
    [SerializeField]
    private bool EditorTestAdsOn;

    public TextAsset  usuallyChars;
    public string[][] usuallyCharsS;

    //系列章节 和 每关的奖励
    [Serializable]
    public class ChapterStr
    {
        /// <summary>
        /// Last level number of this chapter, counted across all chapters; the next chapter starts
        /// one after it.
        /// </summary>
        public int LevelRange;
        public int reward;
    }
    public ChapterStr[] chapterStrs;

    [ContextMenu("ClearSaveData")]
    public void ClearSaveData()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
    }


    private void Awake()
    {
        base.Awake();
        //初始数据
        if (PlayerPrefs.HasKey("SaveData"))
        {
            string json=  PlayerPrefs.GetString("SaveData");
            // Overwrites fields of the existing saveData in place rather than creating a new
            // object.
            JsonUtility.FromJsonOverwrite(json, saveData);
        }
        else
        {
            // First run only: levels 1 to 200 become finished, level 201 becomes current, and 9000
            // is added through the Money setter.
            if (GameManager.Instance.runMode == RunMode.Development)
            {
                saveData.levelState.Clear();
                while (saveData.levelState.Count < 200)
                {
                    saveData.levelState.Add(1);
                }
                saveData.levelState.Add(0);
                //钱初始值
                saveData.Money += 9000;
            }
        }

        var text = usuallyChars.text;
        // Splits rows only on CRLF, then splits each row on spaces, dropping empty entries; "x y",
        // then CRLF, then "z" gives rows [x, y] and [z].
        var lines = text.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

        usuallyCharsS = new string[lines.Length][];

        for (int i = 0; i < lines.Length; i++)
        {
            usuallyCharsS[i] = lines[i].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        }

        //初始化奖励开启状态
        var list = saveData.RankRewardUsedState;
        // One flag per rank item, so GameRankView and GameRankItem can index the list by item
        // position.
        var itemCount = IndexManager.Instance.gameRankView.itemIns.Length;
        while (itemCount > list.Count)
        {
            list.Add(false);
        }
    }


    //参与游戏制作流程
    public void TryFreshRandom()
    {
        // Random.Range with int bounds excludes the upper bound, so the seed falls from 1 to 899.
        if (!fixedRandom)
        {
            randomSeedPara = UnityEngine.Random.Range(1, 900);
        }
    }

}
