// Stand-in for the Unity engine and TextMeshPro: animator, sound, renderers, camera picture, saved prefs,
// application, scene loading, text, and the change log that writes what a screen and speakers would show.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Keeps its triggers (set until reset) and bools; plays no animation.</summary>
    public class Animator : Behaviour
    {
        HashSet<string> triggers = new HashSet<string>();
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetTrigger(string name) => triggers.Add(name);
        public void ResetTrigger(string name) => triggers.Remove(name);
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
        /// <summary>Host side: whether the trigger is set.</summary>
        public bool IsSet(string trigger) => triggers.Contains(trigger);

        internal string State => string.Join(", ", triggers.OrderBy(t => t).Concat(bools.OrderBy(b => b.Key).Select(b => b.Key + "=" + b.Value)));

        internal override void Cloned()
        {
            base.Cloned();
            triggers = new HashSet<string>(triggers);
            bools = new Dictionary<string, bool>(bools);
        }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>Host side: how often Play was called.</summary>
        public int plays { get; private set; }
        public bool isPlaying => plays > 0;
        public void Play() => plays++;

        internal override void Cloned()
        {
            base.Cloned();
            plays = 0;
        }
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        /// <summary>Host side: the picture the camera showed this frame, after its image effects.</summary>
        public RenderTexture output { get; internal set; }
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    /// <summary>Straight lines between its keys, held flat before the first and after the last.</summary>
    public class AnimationCurve
    {
        readonly Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys.OrderBy(k => k.time).ToArray(); }

        public float Evaluate(float time)
        {
            if (keys.Length == 0)
                return 0;
            if (time <= keys[0].time)
                return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                    return Mathf.Lerp(keys[i - 1].value, keys[i].value, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
            return keys[keys.Length - 1].value;
        }
    }

    /// <summary>A blank placeholder material: it passes the picture through.</summary>
    public class Material : Object
    {
        public Material(string name) { this.name = name; }
    }

    public class RenderTexture : Object
    {
        /// <summary>Host side: what the picture shows.</summary>
        public string picture;
    }

    public static class Graphics
    {
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat) => dest.picture = source.picture;
    }

    /// <summary>Values kept in a file in the user's config folder, written by Save and when the game ends.</summary>
    public static class PlayerPrefs
    {
        /// <summary>Host side: the file; tests point it at one of their own.</summary>
        public static string path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "arena-fighter", "prefs.txt");
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values => values ??= File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Values.TryGetValue(key, out var value) ? value : 0;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void DeleteAll() => Values.Clear();

        public static void Save()
        {
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(path)));
            File.WriteAllLines(path, Values.Select(v => v.Key + "=" + v.Value));
        }

        internal static void Reload() => values = null;
    }

    public static class Application
    {
        public static bool isEditor => false;

        public static void Quit()
        {
            if (!Engine.quit)
                Host.Write("quit");
            Engine.quit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Write("log: " + message);
    }

    /// <summary>The host's own work between the scripts' messages, and the change log.</summary>
    internal static class Host
    {
        static Dictionary<GameObject, State> shown = new Dictionary<GameObject, State>();

        record State(GameObject parent, bool visible, string text, string animator, int plays);

        internal static void Reset()
        {
            Physics.Reset();
            PlayerPrefs.Reload();
            shown.Clear();
        }

        internal static void Write(string line) => Engine.log?.WriteLine("  " + line);

        internal static void MoveAgents()
        {
            foreach (var agent in Engine.Components<AI.NavMeshAgent>().ToList())
                agent.Walk();
        }

        // Each camera's picture goes through the image effects on its object, as OnRenderImage.
        internal static void Render()
        {
            foreach (var camera in Engine.Components<Camera>().Where(c => c.isActiveAndEnabled).ToList())
            {
                var source = new RenderTexture { picture = $"{camera.name} frame {Engine.frameCount}" };
                var dest = new RenderTexture();
                var effects = camera.gameObject.components.OfType<MonoBehaviour>().Where(b => b.isActiveAndEnabled).ToList();
                foreach (var effect in effects)
                    Engine.Send(effect, "OnRenderImage", source, dest);
                if (effects.Count == 0)
                    Graphics.Blit(source, dest, null);
                camera.output = dest;
            }
        }

        internal static void SceneLoaded(string name)
        {
            Write("scene loaded: " + name);
            shown = Snapshot();
        }

        internal static void FrameEnd()
        {
            if (Engine.quit)
                PlayerPrefs.Save();
            if (Engine.log == null)
                return;
            var now = Snapshot();
            foreach (var line in Changes(shown, now))
                Write(line);
            shown = now;
        }

        static Dictionary<GameObject, State> Snapshot() => Engine.SceneObjects().ToDictionary(o => o, o =>
        {
            var renderers = o.components.OfType<MeshRenderer>().ToList();
            bool visible = o.activeInHierarchy && (renderers.Count == 0 || renderers.Any(r => r.enabled));
            return new State(o.transform.parent?.gameObject, visible, o.GetComponent<TMPro.TextMeshPro>()?.text,
                o.GetComponent<Animator>()?.State ?? "", o.components.OfType<AudioSource>().Sum(a => a.plays));
        });

        // An object created, destroyed, shown or hidden with its parent is told with the parent alone.
        static IEnumerable<string> Changes(Dictionary<GameObject, State> before, Dictionary<GameObject, State> now)
        {
            foreach (var (o, old) in before.Where(b => b.Value.visible && !now.ContainsKey(b.Key)))
                if (old.parent is null || now.ContainsKey(old.parent))
                    yield return "destroyed " + o.name;
            foreach (var (o, state) in now)
            {
                if (!before.TryGetValue(o, out var old))
                {
                    if (state.visible && (state.parent is null || before.ContainsKey(state.parent)))
                        yield return "created " + o.name;
                    old = state with { text = null, animator = "", plays = 0 };
                }
                bool withParent = state.parent is not null && now.TryGetValue(state.parent, out var parent) && parent.visible == state.visible
                    && before.TryGetValue(state.parent, out var parentBefore) && parentBefore.visible != parent.visible;
                if (state.visible != old.visible && !withParent)
                    yield return (state.visible ? "shown " : "hidden ") + o.name;
                if (state.text != old.text && state.text != null)
                    yield return $"{o.name} reads \"{state.text}\"";
                if (state.animator != old.animator)
                    yield return $"{o.name} animator: {state.animator}";
                if (state.plays > old.plays)
                    yield return o.name + " plays its sound";
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the frame's end every scene object goes but the kept ones, and the scene's builder runs.</summary>
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color;
    }
}

namespace TMPro
{
    public class TextMeshPro : UnityEngine.Behaviour
    {
        public string text;
        public UnityEngine.RectTransform rectTransform => (UnityEngine.RectTransform)transform;
    }
}
