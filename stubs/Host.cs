// Not part of Unity: the host surface of the stand-ins. It lets the host (example/ and the tests)
// do what the Unity player and a person do: open a scene and build its objects, run frames,
// deliver contacts, hold keys, press, drag and release touch pads, and read what the run did
// (logged errors, sounds, vibrations, ads).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

namespace StandIn
{
    public enum Contact
    {
        Enter,
        Stay,
        Exit
    }

    public static class Host
    {
        /// <summary>Seconds of one frame at timeScale 1, and of one fixed step.</summary>
        public const float FrameStep = 0.02f;

        internal static readonly List<string> sounds = new List<string>();
        internal static readonly List<long> vibrations = new List<long>();
        internal static readonly List<string> ads = new List<string>();

        /// <summary>Errors and exceptions logged by the scripts and the engine.</summary>
        public static IReadOnlyList<string> Errors { get { return UnityEngine.Debug.errors; } }

        /// <summary>Names of the clips played, in order.</summary>
        public static IReadOnlyList<string> Sounds { get { return sounds; } }

        /// <summary>Milliseconds of each vibration the phone was asked for.</summary>
        public static IReadOnlyList<long> Vibrations { get { return vibrations; } }

        /// <summary>What was asked of the ad service: initialize, banner, interstitial, load, show,
        /// hide, destroy.</summary>
        public static IReadOnlyList<string> Ads { get { return ads; } }

        /// <summary>A fresh start of the player: no objects, no saved data, time 0 at scale 1, and
        /// the game's static fields cleared.</summary>
        public static void Reset()
        {
            Loop.Reset();
            SceneManager.Reset();
            SceneManager.build.Clear();
            Time.timeAsDouble = 0;
            Time.deltaTime = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            PlayerPrefs.ints.Clear();
            Input.held.Clear();
            CrossPlatformInputManager.axes.Clear();
            UnityEngine.Debug.errors.Clear();
            sounds.Clear();
            vibrations.Clear();
            ads.Clear();
            RenderSettings.skybox = null;
            foreach (var type in AppDomain.CurrentDomain.GetAssemblies().Where(a => a.GetName().Name == "Assembly-CSharp").SelectMany(a => a.GetTypes()))
            {
                if (type.IsGenericTypeDefinition) continue;
                foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            }
        }

        /// <summary>Makes the scene active and builds its objects, as the player does for the first
        /// scene.</summary>
        public static void Open(string scene, Action build)
        {
            SceneManager.active = SceneManager.Named(scene);
            Build(build);
        }

        /// <summary>Runs build; the objects it makes get Awake and OnEnable once all are wired.</summary>
        public static void Build(Action build) { Loop.Build(build); }

        /// <summary>A stand-in asset: a clip, material, sprite or font, or a prefab GameObject that
        /// is in no scene.</summary>
        public static T Asset<T>(string name) where T : UnityEngine.Object
        {
            if (typeof(T) != typeof(GameObject))
            {
                var asset = (T)Activator.CreateInstance(typeof(T), true);
                asset.name = name;
                return asset;
            }
            Loop.makingAssets = true;
            try { return (T)(UnityEngine.Object)new GameObject(name); }
            finally { Loop.makingAssets = false; }
        }

        public static void Seed(int seed) { UnityEngine.Random.source = new System.Random(seed); }

        public static void Frame(int count = 1)
        {
            for (int i = 0; i < count; i++) Loop.Frame(FrameStep);
        }

        /// <summary>Runs frames for that many seconds of real time.</summary>
        public static void Run(float seconds) { Frame((int)Math.Ceiling(seconds / FrameStep - 1e-4)); }

        /// <summary>Runs frames until done is true; false if maxSeconds pass first.</summary>
        public static bool RunUntil(Func<bool> done, float maxSeconds = 30f)
        {
            for (float t = 0f; t < maxSeconds; t += FrameStep)
            {
                if (done()) return true;
                Frame();
            }
            return done();
        }

        /// <summary>A collision between a and b: each side's scripts get OnCollisionEnter, Stay or
        /// Exit with the other side. As in Unity, nothing is sent when a side is inactive or its
        /// colliders are all disabled.</summary>
        public static void Collide(GameObject a, GameObject b, Contact phase = Contact.Enter)
        {
            if (!Touchable(a) || !Touchable(b)) return;
            Deliver(a, b, "OnCollision" + phase, false);
            Deliver(b, a, "OnCollision" + phase, false);
        }

        /// <summary>A trigger contact: each side's scripts get OnTriggerEnter, Stay or Exit with the
        /// other side's collider, under the same rule as Collide.</summary>
        public static void Trigger(GameObject a, GameObject b, Contact phase = Contact.Enter)
        {
            if (!Touchable(a) || !Touchable(b)) return;
            Deliver(a, b, "OnTrigger" + phase, true);
            Deliver(b, a, "OnTrigger" + phase, true);
        }

        static bool Touchable(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return false;
            var colliders = go.components.OfType<Collider>().ToArray();
            return colliders.Length == 0 || colliders.Any(c => c.enabled);
        }

        static void Deliver(GameObject self, GameObject other, string message, bool trigger)
        {
            if (self == null || other == null) return;
            var colliders = other.components.OfType<Collider>().ToArray();
            Collider collider = colliders.FirstOrDefault(c => c.enabled) ?? colliders.FirstOrDefault() ?? other.AddComponent<BoxCollider>();
            object arg = collider;
            if (!trigger)
            {
                var body = other.GetComponent<Rigidbody>();
                var own = self.GetComponent<Rigidbody>();
                Vector3 p = self.transform.position, q = other.transform.position;
                arg = new Collision
                {
                    gameObject = other,
                    collider = collider,
                    rigidbody = body,
                    relativeVelocity = (body == null ? Vector3.zero : body.velocity) - (own == null ? Vector3.zero : own.velocity),
                    contacts = new[] { new ContactPoint { point = (p + q) * 0.5f } }
                };
            }
            foreach (var m in self.components.OfType<MonoBehaviour>().ToArray())
            {
                var method = Loop.FindMethod(m.GetType(), message);
                if (method != null && !m.destroyed) Loop.Call(m, method, arg);
            }
        }

        public static void HoldKey(KeyCode key)
        {
            if (!Input.held.ContainsKey(key)) Input.held[key] = Time.frameCount + 1;
        }

        public static void ReleaseKey(KeyCode key) { Input.held.Remove(key); }

        public static void Press(TouchPad pad) { pad.Press(); }

        /// <summary>Drags a pressed pad by x, y from where it was pressed.</summary>
        public static void Drag(TouchPad pad, float x, float y) { pad.Drag(x, y); }

        public static void Release(TouchPad pad) { pad.Release(); }

        /// <summary>The clips this source has played, in order.</summary>
        public static IReadOnlyList<AudioClip> Played(AudioSource source) { return source.played; }

        /// <summary>A value set on a mixer; NaN if none was.</summary>
        public static float Mixer(AudioMixer mixer, string name)
        {
            return mixer.values.TryGetValue(name, out float v) ? v : float.NaN;
        }
    }
}
