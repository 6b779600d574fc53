// Stand-in for the Unity engine (UnityEngine): the plain parts the game uses (animator, audio, particles,
// camera, 2D bodies, sprites, materials, assets), PlayerPrefs in a file, JsonUtility and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    /// <summary>
    /// Records triggers and bools; the scene attaches what its controller does on a trigger. As Unity's, an inactive
    /// animator ignores triggers and its state is reset when it is disabled.
    /// </summary>
    public class Animator : Behaviour
    {
        public readonly List<string> triggers = new List<string>();
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public Action<Animator, string> controller;
        public void SetTrigger(string name)
        {
            if (!enabled || !gameObject.activeInHierarchy) return;
            triggers.Add(name);
            controller?.Invoke(this, name);
        }
        void OnDisable() => triggers.Clear();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
    }

    public class Animation : Behaviour
    {
        public string playing;
        public bool isPlaying => playing != null;
        public bool Play() => Play("default");
        public bool Play(string animation) { playing = animation; return true; }
        public void Stop() => playing = null;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Unity converts a screen point through the camera's projection and depth; this stub
        /// returns the position it is given.
        /// </summary>
        public Color backgroundColor = Color.black;
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        /// <summary>
        /// Unity applies an added force in the next physics step; this stub changes velocity at
        /// once, scaled by Time.deltaTime for Force and by 1 for Impulse, then divided by mass.
        /// </summary>
        public float angularVelocity, mass = 1;
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force * (mode == ForceMode2D.Impulse ? 1 : Time.deltaTime) / mass;
    }

    public class Collider2D : Behaviour { }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public int sortingLayerID;
    }

    public static class SortingLayer
    {
        static readonly List<string> names = new List<string> { "Default" };
        public static int NameToID(string name)
        {
            if (!names.Contains(name)) names.Add(name);
            return names.IndexOf(name);
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
        public void SetVector(string name, Vector4 value) => vectors[name] = value;
        public Vector4 GetVector(string name) => vectors.TryGetValue(name, out var v) ? v : default;
    }

    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    /// <summary>Keys kept in a JSON file: the one PLAYERPREFS_FILE names, else playerprefs.json in the working directory.</summary>
    public static class PlayerPrefs
    {
        static string Path => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.json";
        static Dictionary<string, string> Read() => File.Exists(Path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Path)) : new Dictionary<string, string>();
        static void Write(Dictionary<string, string> d) => File.WriteAllText(Path, JsonSerializer.Serialize(d));
        public static bool HasKey(string key) => Read().ContainsKey(key);
        public static string GetString(string key) => Read().TryGetValue(key, out var v) ? v : "";
        public static void SetString(string key, string value) { var d = Read(); d[key] = value; Write(d); }
        /// <summary>
        /// Unity's Save flushes pending keys to disk; here it does nothing, because SetString and
        /// DeleteAll already rewrite the whole file on every call.
        /// </summary>
        public static void DeleteAll() => Write(new Dictionary<string, string>());
        public static void Save() { }
    }

    /// <summary>Writes and reads an object's public and [SerializeField] fields; events are left out.</summary>
    public static class JsonUtility
    {
        static IEnumerable<FieldInfo> Fields(Type t) => Engine.SerializedFields(t);
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            var o = new JsonObject();
            foreach (var f in Fields(obj.GetType())) o[f.Name] = JsonSerializer.SerializeToNode(f.GetValue(obj), f.FieldType, options);
            return o.ToJsonString();
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            var o = JsonNode.Parse(json).AsObject();
            foreach (var f in Fields(objectToOverwrite.GetType()))
                if (o.TryGetPropertyValue(f.Name, out var n)) f.SetValue(objectToOverwrite, n.Deserialize(f.FieldType, options));
        }
    }

    public class PropertyAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    public sealed class HideInInspector : Attribute { }
    public sealed class SpaceAttribute : PropertyAttribute { }
    public sealed class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
    public sealed class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
    public sealed class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }

    /// <summary>Marks a method that the host's "menu PATH NAME" command runs.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute
    {
        public readonly string menuItem;
        public ContextMenu(string itemName) { menuItem = itemName; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// Unity also has constructors taking two and three types; this stub has only the
        /// single-type one, so m_Type1 and m_Type2 stay null.
        /// </summary>
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase
    {
        internal List<Delegate> listeners = new List<Delegate>();
        internal UnityEventBase Clone(Func<Delegate, Delegate> remap)
        {
            var e = (UnityEventBase)MemberwiseClone();
            e.listeners = listeners.Select(remap).ToList();
            return e;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void Invoke()
        {
            foreach (UnityAction a in listeners.ToArray()) a();
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class MaskableGraphic : Graphic
    {
        Material material;
        public Material materialForRendering => material ?? (material = new Material());
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public bool interactable = true;
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }

    public class RectMask2D : Behaviour { }
}
