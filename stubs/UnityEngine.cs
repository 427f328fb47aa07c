// Plain stand-in for the Unity engine, which can't be had here: only the members that src/ calls, and
// the player loop that host/ drives. GUI has no renderer: each call prints a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        /// <summary>
        /// Destroys at once, where Unity waits until the end of the frame; a destroyed GameObject
        /// also leaves PlayerLoop.Objects here.
        /// </summary>
        public static void Destroy(Object o)
        {
            o.destroyed = true;
            if (o is GameObject g)
            {
                g.components.ForEach(c => c.destroyed = true);
                PlayerLoop.Objects.Remove(g);
            }
            Console.WriteLine("Destroy " + o.name);
        }

        public static T FindObjectOfType<T>() where T : Component
        {
            return PlayerLoop.Objects.Where(g => g.active).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
        }
    }

    public class GameObject : Object
    {
        public bool active = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            PlayerLoop.Objects.Add(this);
        }

        public T GetComponent<T>() where T : Component => this.components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { name = this.name, gameObject = this };
            this.components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        /// <summary>
        /// Each component gets its own Transform with a fixed forward, unlike Unity, where all
        /// components of an object share one Transform that turns with it.
        /// </summary>
        public Transform transform = new Transform();
    }

    public class Transform
    {
        public Vector3 forward = new Vector3(0, 0, 1);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    public class Camera : Behaviour { }

    public class AudioListener : Behaviour { }

    public class Texture2D : Object { }

    public class GUISkin : Object { }

    public class ExecuteInEditMode : Attribute { }

    public enum KeyCode { Delete, Escape, Mouse0 }

    public struct RaycastHit { }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);

        public override string ToString() => $"({this.x}, {this.y}, {this.z})";
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) => (this.x, this.y, this.width, this.height) = (x, y, width, height);

        public override string ToString() => $"({this.x}, {this.y}, {this.width}, {this.height})";
    }

    // A frame runs Later once, then Start (the first time), Update, then OnGUI of every enabled
    // MonoBehaviour of every active object.
    public static class PlayerLoop
    {
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static Action Later;

        public static void Frame(float deltaTime, Vector3? click, params KeyCode[] keys)
        {
            Action due = Later;
            Later = null;
            due?.Invoke();
            Time.deltaTime = deltaTime;
            GUI.click = click;
            Input.keys = click == null ? keys : keys.Append(KeyCode.Mouse0).ToArray();
            // Awake and LateUpdate are never called here, unlike Unity.
            MonoBehaviour[] scripts = Objects.Where(g => g.active).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(s => s.enabled).ToArray();
            foreach (MonoBehaviour script in scripts)
            {
                if (!script.started)
                {
                    script.started = true;
                    Call(script, "Start");
                }
                Call(script, "Update");
            }
            foreach (MonoBehaviour script in scripts)
            {
                Call(script, "OnGUI");
            }
        }

        private static void Call(MonoBehaviour script, string method)
        {
            if (script)
            {
                script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, null);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Input
    {
        internal static KeyCode[] keys = new KeyCode[0];

        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
    }

    public static class GUI
    {
        public static GUISkin skin;
        internal static Vector3? click;

        public static void Box(Rect position, string text) => Print("Box", position, text);

        public static void Label(Rect position, string text) => Print("Label", position, text);

        public static void DrawTexture(Rect position, Texture2D image) => Print("DrawTexture", position, image.name);

        public static bool Button(Rect position, Texture2D image)
        {
            Print("Button", position, image.name);
            return click is Vector3 p && p.x >= position.x && p.x < position.x + position.width && p.y >= position.y && p.y < position.y + position.height;
        }

        private static void Print(string call, Rect position, string text) => Console.WriteLine(call + " " + position + " " + text);
    }

    public static class PlayerPrefs
    {
        private const string Path = "playerprefs.txt";
        private static readonly Dictionary<string, int> values = File.Exists(Path)
            ? File.ReadAllLines(Path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();

        public static void SetInt(string key, int value) => values[key] = value;

        public static int GetInt(string key) => values.GetValueOrDefault(key);

        public static bool HasKey(string key) => values.ContainsKey(key);

        public static void DeleteAll() => values.Clear();

        public static void Save() => File.WriteAllLines(Path, values.Select(pair => pair.Key + "=" + pair.Value));
    }

    public static class Application
    {
        public static bool hasQuit;

        public static void Quit()
        {
            PlayerPrefs.Save();
            hasQuit = true;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080, where Unity reports the current screen size.
        /// </summary>
        public static int width = 1920, height = 1080;
    }

    public static class Random
    {
        private static readonly System.Random random = new();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}
