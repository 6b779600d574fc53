/*
 * Turns text commands into engine frames and screen text. The constructor empties Engine, hooks
 * Application.quitting to set quit, builds the scene and runs one frame so that the first screen
 * comes after Start. Run applies one command as a button click, a field edit, state in the static
 * Input class or a context-menu call. It then runs frames of FrameTime and returns Screen. Find
 * and Screen both start from Engine.Roots, so objects are named by slash paths such as
 * Views/Home/Start.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: builds the scene, runs frames of 1/30 s, delivers a player's commands and prints the screen.
/// </summary>
public class Host
{
    public const float FrameTime = 1f / 30;
    /// <summary>
    /// Set by Quit when Application.quitting fires, as after the quit command; the read loop in
    /// Program stops on it.
    /// </summary>
    public bool quit;

    public Host(GameManager.RunMode runMode)
    {
        Engine.Reset();
        Application.quitting -= Quit;
        Application.quitting += Quit;
        Scene.Build(runMode);
        Engine.Frame(FrameTime);
    }

    void Quit() => quit = true;

    /// <summary>
    /// Resolves a slash path: the part before the first slash picks the first root with that name,
    /// and the rest goes to that root's Transform.Find. Any miss gives null. For Views/Home/Start
    /// the root is Views and Home/Start is looked up under it.
    /// </summary>
    public static GameObject Find(string path)
    {
        var names = path.Split('/', 2);
        var root = Engine.Roots.FirstOrDefault(g => g.name == names[0]);
        if (root == null || names.Length == 1) return root;
        var t = root.transform.Find(names[1]);
        return t == null ? null : t.gameObject;
    }

    /// <summary>Runs one command, then one frame (a wait runs its frames), and returns the screen.</summary>
    public string Run(string line)
    {
        // At most three parts, so the text of type keeps its spaces: type
        // Views/Home/CodeWindow/Input SHIC 100123 gives the text SHIC 100123. The line must hold a
        // word, since parts[0] is read unchecked.
        var parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        string arg(int i) => parts.Length > i ? parts[i] : "";
        int frames = 1;
        switch (parts[0])
        {
            case "tap":
                var button = Find(arg(1))?.GetComponent<Button>();
                // A failing click handler is logged and the frame still runs.
                if (button != null && button.enabled && button.interactable && button.gameObject.activeInHierarchy)
                {
                    try { button.onClick.Invoke(); }
                    catch (Exception e) { Debug.LogException(e); }
                }
                else Console.WriteLine("not tappable: " + arg(1));
                break;
            case "type":
                var field = Find(arg(1))?.GetComponent<InputField>();
                if (field != null) field.text = arg(2);
                else Console.WriteLine("no input field: " + arg(1));
                break;
            case "key":
                // Engine.Frame clears keysDown at the end of every frame, so the key counts as
                // pressed for one frame only.
                if (arg(1) == "escape") Input.keysDown.Add(KeyCode.Escape);
                break;
            case "touch":
                // The mouse stays down across frames until release; a missing or non-numeric
                // coordinate makes float.Parse throw.
                Input.mouseButtons[0] = true;
                Input.mousePosition = new Vector3(float.Parse(arg(1)), float.Parse(arg(2)), 0);
                break;
            case "release":
                Input.mouseButtons[0] = false;
                break;
            case "wait":
                // Seconds become whole frames, at least one: wait 2 gives round(60) = 60 frames,
                // and wait 0.01 gives round(0.3) = 0, which is raised to 1.
                frames = Math.Max(1, (int)Math.Round(float.Parse(arg(1)) / FrameTime));
                break;
            case "menu":
                Menu(arg(1), arg(2));
                break;
            case "quit":
                Application.Quit();
                break;
            case "show":
                break;
            default:
                Console.WriteLine("commands: tap PATH, type PATH TEXT, key escape, touch X Y, release, wait SECONDS, menu PATH NAME, show, quit");
                break;
        }
        for (int i = 0; i < frames; i++) Engine.Frame(FrameTime);
        return Screen();
    }

    static void Menu(string path, string name)
    {
        var go = Find(path);
        var found = go?.GetComponents<Component>().SelectMany(c => c.GetType()
            .GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .Where(m => m.GetCustomAttributes<ContextMenu>().Any(a => a.menuItem == name))
            .Select(m => (c, m))).FirstOrDefault();
        // found is null when the object is missing and a (null, null) tuple when no method
        // matched; both cases end here.
        if (found?.m == null) { Console.WriteLine($"no menu {name} on {path}"); return; }
        try { found.Value.m.Invoke(found.Value.c, null); }
        catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
    }

    /// <summary>Every active Text and InputField, Image sprites, tappable buttons, animators and what plays.</summary>
    public string Screen()
    {
        var sb = new StringBuilder("--- screen ---\n");
        // Depth-first over active objects only: an inactive object ends the walk for its whole
        // subtree. Each component gives at most one line, path: text, and a null from the switch
        // prints nothing. A Text holding a\r\nb prints as a | b.
        void Walk(Transform t, string path)
        {
            var g = t.gameObject;
            if (!g.activeInHierarchy) return;
            foreach (var c in g.GetComponents<Component>())
            {
                string s = c switch
                {
                    Text x => x.enabled ? x.text.Replace("\r\n", " | ") : null,
                    InputField x => "[input] " + x.text,
                    Image x when x.sprite != null => "[image] " + x.sprite.name,
                    Button x when x.enabled && x.interactable => "[button]",
                    Animator x when x.triggers.Count > 0 || x.bools.Count > 0 =>
                        "[animator] " + x.triggers.LastOrDefault() + string.Concat(x.bools.Select(b => $" {b.Key}={b.Value}")),
                    AudioSource x => $"[audio] volume {x.volume:0.00}",
                    ParticleSystem x when x.isPlaying => "[particles] playing at " + x.transform.position,
                    _ => null
                };
                if (s != null) sb.Append(path).Append(": ").Append(s).Append('\n');
            }
            foreach (var child in t.children()) Walk(child, path + "/" + child.name);
        }
        foreach (var root in Engine.Roots) Walk(root.transform, root.name);
        return sb.ToString();
    }
}

static class TransformExtensions
{
    public static Transform[] children(this Transform t) => Enumerable.Range(0, t.childCount).Select(t.GetChild).ToArray();
}
