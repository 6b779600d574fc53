/*
 * Base for scene tests. Each instance points PlayerPrefs at its own temporary JSON file through
 * PLAYERPREFS_FILE and redirects console output into log, so tests can assert on reported events.
 * Start builds a Host over that file, Run feeds it text commands, and the static helpers find
 * objects by path. Parallel runs are disabled because the console, the environment variable and
 * the engine state are shared by the whole process.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example's scene: its own save file, the printed log captured.</summary>
public abstract class SceneTest : IDisposable
{
    /// <summary>
    /// A new GUID for each test keeps saves from leaking between tests.
    /// </summary>
    readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
    readonly TextWriter stdout = Console.Out;
    protected readonly StringWriter log = new StringWriter();
    protected Host host;

    protected SceneTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
        Console.SetOut(log);
    }

    public void Dispose()
    {
        Console.SetOut(stdout);
        File.Delete(prefs);
        Engine.Reset();
    }

    /// <summary>
    /// Calling Start again rebuilds the scene over the same prefs file, so saved state is read
    /// back.
    /// </summary>
    protected void Start(GameManager.RunMode mode = GameManager.RunMode.SDKFunc) => host = new Host(mode);
    protected string Run(params string[] commands)
    {
        string screen = null;
        foreach (var c in commands) screen = host.Run(c);
        return screen;
    }
    protected static GameManager.SaveData Save => GameManager.Instance.saveData;
    protected static GameObject Go(string path) => Host.Find(path);
    protected static T Get<T>(string path) => Go(path).GetComponent<T>();
    protected static string TextOf(string path) => Get<Text>(path).text;
    /// <summary>
    /// Null when the animator has not been triggered.
    /// </summary>
    protected static string Trigger(string path) => Get<Animator>(path).triggers.LastOrDefault();
    protected static bool Tappable(string path) => Go(path).activeInHierarchy && Get<Button>(path).interactable;
    protected static string[] Toasts => Go("Views/Toasts").GetComponentsInChildren<Text>().Where(t => t.gameObject.activeInHierarchy).Select(t => t.text).ToArray();
    protected static GameView Game => Get<GameView>("Views/Game");

    protected void Passed(int count)
    {
        // count passed levels followed by one open level: Passed(6) gives [1,1,1,1,1,1,0]. It is
        // saved so that a later Start reads it.
        Save.levelState = Enumerable.Repeat(1, count).Append(0).ToList();
        Save.Save();
    }

    protected void OpenLevel(int chapter, int level) =>
        Run("tap Views/Home/Start", $"tap Views/Chapter/List/Chapter{chapter}", $"tap Views/LevelSelect/Items/Item{level}");

    /// <summary>Taps the choices that fill the board: the right characters, or a wrong one first.</summary>
    protected void Answer(bool right = true)
    {
        var answers = Game.poetryAnswer.ToList();
        for (int slot = 0; slot < answers.Count; slot++)
        {
            var free = Enumerable.Range(1, 8).Where(i => Go($"Views/Game/Input/Choice{i}").activeSelf).ToList();
            // Picks the first free choice whose text matches, whenever right is true or the slot
            // is past the first. With right false, slot 0 takes the first choice that does not
            // match. If nothing fits, it falls back to the first free choice.
            int pick = free.FirstOrDefault(i => (TextOf($"Views/Game/Input/Choice{i}/Text") == answers[slot]) == (right || slot > 0), free[0]);
            Run($"tap Views/Game/Input/Choice{pick}");
        }
    }

    protected void PassLevel()
    {
        // Answers ten boards correctly in a row.
        for (int q = 0; q < 10; q++) Answer();
    }
}
