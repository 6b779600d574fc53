/*
 * Holds the selected level and chapter for the running scene.
 */
using UnityEngine;

public class GameStateManager : SingleMono<GameStateManager>
{
    public int levelCur;
    internal int poetrysEveryLevel = 10;

    public int captherCur = 1;

    public void SetLevelCur(int v)
    {
        levelCur = v;
    }

    public void SetCapther(int v)
    {
        CaptherCur = v;
    }

    public int CaptherCur
    {
        get
        {
            return captherCur;
        }
        // Clamps to 1..chapterStrs.Length, so with 3 chapters, 0 becomes 1 and 5 becomes 3;
        // writing the captherCur field directly skips this.
        set
        {
            int chapterMaxCount = GameManager.Instance.chapterStrs.Length;
            if (value < 1)
            {
                value = 1;
            }
            else if (value > chapterMaxCount)
            {
                value = chapterMaxCount;
            }
            captherCur = value;
        }
    }


    public Vector2Int GetCurLevelPoetryIndex()
    {
        // Zero-based inclusive poetry range of the current level; level 3 with 10 per level gives
        // 20..29.
        int final = levelCur * poetrysEveryLevel - 1;
        return new Vector2Int(final - (poetrysEveryLevel-1), final);
    }
}
