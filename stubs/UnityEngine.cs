// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SocialPlatforms, TMPro): not the engine, only the
// members that the game's scripts, the example and the tests call, and the little frame loop (Engine) that runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        internal static readonly List<Object> live = new List<Object>();
        internal bool kept;
        public string name;

        // Destroys at once: the object leaves the frame loop, a component leaves its object.
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                foreach (var c in go.components.ToArray()) Destroy(c);
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                Engine.pending.RemoveAll(p => p.behaviour == c);
            }
            live.Remove(obj);
        }

        public static void DontDestroyOnLoad(Object target) { target.kept = true; }

        // Copies the original's name, tag and place; the copy is named as Unity names it.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Only a bare object with a transform is made; no component of the original is copied
            // and the rotation is ignored, unlike Unity, which clones the whole object at the
            // given rotation.
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = position;
            return copy;
        }

        /// <summary>
        /// Inactive objects are found too, unlike Unity, which leaves them out.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object => live.OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        /// <summary>
        /// Any string is accepted as a tag, unlike Unity, which throws for a tag not defined in the
        /// project.
        /// </summary>
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            live.Add(this);
            transform = AddComponent<Transform>();
        }

        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            live.Add(c);
            (c as MonoBehaviour)?.Call("Awake");
            return c;
        }

        // Calls the method on each script of this object; the physics engine delivers its contacts this way.
        public void SendMessage(string methodName, object value)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToArray()) b.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class Transform : Component { public Vector3 position; }
    public class Animator : Component { }
    public class Collider2D : Component { }
    public class Rigidbody2D : Component { public Vector2 velocity; }
    public class Collision2D { public GameObject gameObject; }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        internal void Call(string method, params object[] args)
        {
            var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(this, m.GetParameters().Length == 0 ? null : args);
        }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.pending.Add(new Engine.Pending { behaviour = this, method = methodName, due = Time.time + time, rate = repeatRate });
        }

        public void CancelInvoke(string methodName) { Engine.pending.RemoveAll(p => p.behaviour == this && p.method == methodName); }

        // Runs to the first yield at once, as Unity does; the frame loop goes on with the rest.
        public void StartCoroutine(IEnumerator routine)
        {
            var p = new Engine.Pending { behaviour = this, routine = routine };
            Engine.pending.Add(p);
            Engine.Fire(p);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>The frame loop that the engine runs; not a Unity class.</summary>
    public static class Engine
    {
        public const float Frame = 1f / 60f;

        internal class Pending
        {
            public MonoBehaviour behaviour;
            public string method;
            public IEnumerator routine;
            public float due, rate;
        }

        internal static readonly List<Pending> pending = new List<Pending>();

        // Frames of 1/60 s, in Unity's order: physics moves the bodies, each new script starts, scripts update, then the
        // invokes and coroutines that are due run.
        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / Frame); n > 0; n--)
            {
                Time.deltaTime = Frame * Time.timeScale;
                Time.time += Time.deltaTime;
                foreach (var body in Object.live.OfType<Rigidbody2D>().Where(b => b.gameObject.activeSelf).ToArray())
                {
                    // Only velocity moves a body here, with no gravity and no collisions, unlike
                    // Unity's Rigidbody2D.
                    body.transform.position.x += body.velocity.x * Time.deltaTime;
                    body.transform.position.y += body.velocity.y * Time.deltaTime;
                }
                var scripts = Object.live.OfType<MonoBehaviour>().Where(b => b.gameObject.activeSelf).ToArray();
                foreach (var b in scripts.Where(b => !b.started))
                {
                    b.started = true;
                    b.Call("Start");
                }
                foreach (var b in scripts) b.Call("Update");
                foreach (var p in pending.ToArray())
                {
                    // A coroutine whose object is inactive waits here and goes on once the object
                    // is active again, unlike Unity, which stops it.
                    if (p.due <= Time.time + 0.0001f && p.behaviour.gameObject.activeSelf && pending.Contains(p)) Fire(p);
                }
            }
        }

        internal static void Fire(Pending p)
        {
            if (p.routine == null)
            {
                if (p.rate > 0f) p.due += p.rate;
                else pending.Remove(p);
                p.behaviour.Call(p.method);
            }
            else if (!p.routine.MoveNext())
            {
                pending.Remove(p);
            }
            else
            {
                p.due = Time.time + (p.routine.Current is WaitForSeconds w ? w.seconds : 0f);
            }
        }

        // Loads the scene anew: every object that DontDestroyOnLoad does not keep is destroyed.
        public static void Clear()
        {
            foreach (var go in Object.live.OfType<GameObject>().Where(g => !g.kept).ToArray()) Object.Destroy(go);
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Quaternion { public static Quaternion identity => new Quaternion(); }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>
        /// max itself is never returned, unlike Unity's float Range, which includes it.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Time
    {
        public static float deltaTime, time, timeScale = 1f;
    }

    // Kept in a small file in the working directory, as Unity keeps them on disk.
    public static class PlayerPrefs
    {
        const string path = "PlayerPrefs.json";
        static readonly Dictionary<string, string> prefs = File.Exists(path)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();

        public static int GetInt(string key) => int.Parse(GetString(key, "0"));
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteAll() { prefs.Clear(); Save(); }

        public static void SetString(string key, string value)
        {
            if (GetString(key, null) == value) return;
            // Each change is written to the file at once, unlike Unity, which writes on
            // PlayerPrefs.Save or on quit.
            prefs[key] = value;
            Save();
        }

        static void Save() { File.WriteAllText(path, JsonSerializer.Serialize(prefs)); }
    }

    public static class Social
    {
        // What was reported while signed in: an achievement's progress or a leaderboard's score, by id.
        public static readonly Dictionary<string, double> reported = new Dictionary<string, double>();
        public static SocialPlatforms.LocalUser localUser { get; } = new SocialPlatforms.LocalUser();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Report(achievementID, progress, callback); }
        public static void ReportScore(long score, string board, Action<bool> callback) { Report(board, score, callback); }

        static void Report(string id, double value, Action<bool> callback)
        {
            if (localUser.authenticated) reported[id] = value;
            callback(localUser.authenticated);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    // The sign-in stand-in: the player always signs in.
    public class LocalUser
    {
        public bool authenticated { get; private set; }
        public void Authenticate(Action<bool> callback) { authenticated = true; callback(true); }
    }
}

namespace UnityEngine.UI
{
    public class Button : Component { public bool interactable = true; }
    public class Image : Component { public Color color; public float fillAmount = 1f; }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component { public string text = ""; }
}
