// Plain stand-in for the rest of the Unity engine that src/ and the example call: animation, audio,
// cameras and renderer visibility, PlayerPrefs, Input, Time, Application, Debug, Gizmos and the
// inspector attributes. Nothing is drawn or heard; clips are names with a length, and a playing one
// holds the bones below its object to their pose.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode { Default, Once, Loop }
    public enum AnimationBlendMode { Blend, Additive }

    public class AnimationClip : Object
    {
        public float length;
        public AnimationClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AnimationState
    {
        public string name;
        public float length;
        public int layer;
        public WrapMode wrapMode;
        public float speed = 1;
        public AnimationBlendMode blendMode;
        public float time;
        internal bool playing;
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        WrapMode mode;
        // The bones: the transforms below the object when the Animation was added, and their local
        // rotations then, which is the pose of the placeholder clips.
        Transform[] bones;
        Quaternion[] pose;

        internal override void Added()
        {
            bones = transform.Tree().Skip(1).ToArray();
            pose = bones.Select(b => b.localRotation).ToArray();
        }

        public void AddClip(AnimationClip clip)
        {
            states[clip.name] = new AnimationState { name = clip.name, length = clip.length, wrapMode = mode };
        }

        public AnimationState this[string name] { get { return states.TryGetValue(name, out AnimationState s) ? s : null; } }

        public WrapMode wrapMode
        {
            get { return mode; }
            set { mode = value; foreach (AnimationState s in states.Values) s.wrapMode = value; }
        }

        /// <summary>Starts the clip, unless it plays already, and stops the others on its layer.</summary>
        public void CrossFade(string name)
        {
            // This stub switches clips at once, with no fade. Unity's CrossFade blends over 0.3
            // seconds by default.
            AnimationState s = states[name];
            foreach (AnimationState o in states.Values.Where(o => o != s && o.layer == s.layer)) o.playing = false;
            if (!s.playing) { s.playing = true; s.time = 0; }
        }

        public void Stop() { foreach (AnimationState s in states.Values) s.playing = false; }

        public bool IsPlaying(string name) { return this[name] != null && this[name].playing; }

        /// <summary>The names of the clips playing now.</summary>
        public IEnumerable<string> Playing { get { return states.Values.Where(s => s.playing).Select(s => s.name); } }

        internal void Tick(float dt)
        {
            foreach (AnimationState s in states.Values.Where(s => s.playing))
            {
                s.time += dt * Math.Abs(s.speed);
                if (s.wrapMode != WrapMode.Loop && s.time >= s.length) s.playing = false;
            }
            if (Playing.Any())
                for (int i = 0; i < bones.Length; i++) bones[i].localRotation = pose[i];
        }

        internal override void AfterClone()
        {
            states = states.ToDictionary(p => p.Key, p => new AnimationState
            {
                name = p.Value.name, length = p.Value.length, layer = p.Value.layer, wrapMode = p.Value.wrapMode,
                speed = p.Value.speed, blendMode = p.Value.blendMode
            });
        }
    }

    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float left;
        public bool isPlaying { get { return left > 0; } }

        /// <summary>The clip that is playing now, or null.</summary>
        public AudioClip Playing { get; private set; }

        public void Play()
        {
            Playing = clip;
            left = clip == null ? 0 : clip.length;
        }

        public void Stop() { left = 0; Playing = null; }

        internal void Tick(float dt)
        {
            if (AudioListener.pause || left <= 0) return;
            left -= dt;
            if (left <= 0) Playing = null;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
        public static bool pause;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// This stub fixes the view angle at 60 degrees and keeps it private. In Unity,
        /// Camera.fieldOfView is a settable property whose default is 60.
        /// </summary>
        const float fieldOfView = 60;
        public float farClipPlane = 1000;
        public Rect rect = new Rect(0, 0, 1, 1);
        public float orthographicSize = 5;
        public float[] layerCullDistances = new float[32];

        public static Camera main
        {
            get
            {
                return PlayerLoop.objects.Where(g => g.CompareTag("MainCamera"))
                    .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.Running);
            }
        }

        Vector3 View(Vector3 p) { return transform.InverseTransformPoint(p); }
        float Half { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }
        float Aspect { get { return (float)Screen.width / Screen.height; } }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = View(p);
            float nx = v.x / (v.z * Half * Aspect), ny = v.y / (v.z * Half);
            return new Vector3((rect.x + (nx + 1) / 2 * rect.width) * Screen.width,
                (rect.y + (ny + 1) / 2 * rect.height) * Screen.height, v.z);
        }

        /// <summary>In front, inside the field of view, within the far plane and the layer's cull
        /// distance.</summary>
        internal bool Sees(Vector3 p, int layer)
        {
            Vector3 v = View(p);
            float cull = layerCullDistances != null && layerCullDistances[layer] > 0 ? layerCullDistances[layer] : farClipPlane;
            return v.z > 0.3f && v.z <= farClipPlane && (p - transform.position).magnitude <= cull
                && Math.Abs(v.y) <= v.z * Half && Math.Abs(v.x) <= v.z * Half * Aspect;
        }
    }

    public static class Screen
    {
        public static int width = 800;
        public static int height = 600;
    }

    public class Material
    {
        public Vector2 mainTextureScale = new Vector2(1, 1);
        /// <summary>
        /// This stub ignores propertyName and always sets mainTextureScale. Unity sets the scale of
        /// the texture property with that name.
        /// </summary>
        public void SetTextureScale(string propertyName, Vector2 scale) { mainTextureScale = scale; }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
        public bool isVisible { get; private set; }

        internal override void AfterClone() { material = new Material { mainTextureScale = material.mainTextureScale }; isVisible = false; }

        internal static void UpdateVisibility(List<GameObject> objects)
        {
            var cameras = objects.SelectMany(g => g.Components<Camera>()).Where(c => c.Running).ToList();
            foreach (Renderer r in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.Components<Renderer>()).ToList())
            {
                // Only the renderer's transform position is tested against each camera. Unity
                // judges visibility by the renderer's bounds, so an object whose centre is out of
                // view can still be visible there.
                bool seen = cameras.Any(c => c.Sees(r.transform.position, r.gameObject.layer));
                if (seen == r.isVisible) continue;
                r.isVisible = seen;
                foreach (MonoBehaviour b in r.gameObject.Components<MonoBehaviour>().Where(b => b.Running).ToList())
                    PlayerLoop.Send(b, seen ? "OnBecameVisible" : "OnBecameInvisible");
            }
        }
    }

    /// <summary>Kept in a plain text file whose path the host sets, written on each Set.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        static readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        static string file;

        /// <summary>Host side: where the prefs are kept; what the file holds is read in.</summary>
        public static string path
        {
            get { return file; }
            set
            {
                file = value;
                ints.Clear();
                floats.Clear();
                if (file == null || !File.Exists(file)) return;
                foreach (string[] p in File.ReadAllLines(file).Select(l => l.Split('\t')).Where(p => p.Length == 3))
                    if (p[1] == "int") ints[p[0]] = int.Parse(p[2], CultureInfo.InvariantCulture);
                    else floats[p[0]] = float.Parse(p[2], CultureInfo.InvariantCulture);
            }
        }

        public static int GetInt(string key) { return ints.TryGetValue(key, out int v) ? v : 0; }
        public static float GetFloat(string key) { return floats.TryGetValue(key, out float v) ? v : 0; }
        public static void SetInt(string key, int value) { ints[key] = value; Save(); }
        public static void SetFloat(string key, float value) { floats[key] = value; Save(); }

        static void Save()
        {
            if (file == null) return;
            File.WriteAllLines(file, ints.Select(p => p.Key + "\tint\t" + p.Value.ToString(CultureInfo.InvariantCulture))
                .Concat(floats.Select(p => p.Key + "\tfloat\t" + p.Value.ToString("R", CultureInfo.InvariantCulture))));
        }
    }

    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>();

        /// <summary>Host side: hold a key or button down, or release it.</summary>
        public static void Hold(string name, bool down) { if (down) held.Add(name); else held.Remove(name); }

        internal static void Clear() { held.Clear(); }

        public static bool GetKey(string name) { return held.Contains(name); }
        /// <summary>
        /// Any name is accepted and read from the same set as keys. Unity reports an error for a
        /// button that is not set up in the Input Manager.
        /// </summary>
        public static bool GetButton(string name) { return held.Contains(name); }
    }

    public static class Time
    {
        /// <summary>
        /// Here these are plain fields that anything may set. In Unity, deltaTime and time are
        /// read-only.
        /// </summary>
        public static float deltaTime;
        public static float time;
        public static float timeScale = 1;
    }

    public static class Application
    {
        public static string loadedLevelName;
        /// <summary>The level is replaced at the end of the frame.</summary>
        public static void LoadLevel(string name) { PlayerLoop.RequestLoad(name); }
        public static void Quit() { PlayerLoop.quit = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        // Drawn only in the editor: in this player they do nothing.
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    /// <summary>Drawn only in the editor: in this player it does nothing.</summary>
    public static class Gizmos
    {
        public static Color color;
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class ExecuteInEditMode : Attribute { }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;
        public RequireComponent(Type type) { this.type = type; }
    }
}
