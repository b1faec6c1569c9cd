// Stand-in for the Unity engine, which is not rebuilt: only the engine members that the scripts in
// src/ call, named as Unity names them, plus the internal hooks through which stubs/Host drives them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Host")]

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
    }

    public class GameObject : Object
    {
        /// <summary>Every object of the loaded scene, in the order made; the host empties it between scenes.</summary>
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public Transform transform { get; }
        public bool active { get; private set; } = true;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>The names from the root down to this object, joined by '/'.</summary>
        internal string path => transform.parent == null ? name : transform.parent.gameObject.path + "/" + name;

        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>An active object by name, or by a path through its parents such as "Canvas/Panel/ftext".</summary>
        public static GameObject Find(string name) =>
            all.Find(o => o.activeInHierarchy && (o.path == name || o.path.EndsWith("/" + name)));
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class MonoBehaviour : Component
    {
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Transform parent { get; private set; }

        public void SetParent(Transform parent) => this.parent = parent;

        /// <summary>Moves by (x, y, z) along the world axes, or along this object's own axes.</summary>
        public void Translate(float x, float y, float z, Space relativeTo)
        {
            Vector3 step = new Vector3(x, y, z);
            position += relativeTo == Space.World ? step : rotation * step;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 back => new Vector3(0, 0, -1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        /// <summary>A turn of angle degrees about axis.</summary>
        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            float length = Mathf.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
            float half = angle * (float)Math.PI / 360;
            float s = (float)Math.Sin(half) / length;
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
        }

        /// <summary>The vector v turned by q: v + 2w(u x v) + 2u x (u x v), with u the vector part of q.</summary>
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 t = new Vector3(q.y * v.z - q.z * v.y, q.z * v.x - q.x * v.z, q.x * v.y - q.y * v.x) * 2;
            Vector3 u = new Vector3(q.y * t.z - q.z * t.y, q.z * t.x - q.x * t.z, q.x * t.y - q.y * t.x);
            return v + t * q.w + u;
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static int Abs(int value) => Math.Abs(value);
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
        public static float Sqrt(float f) => (float)Math.Sqrt(f);
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();

        /// <summary>A whole number from min up to max, max left out.</summary>
        public static int Range(int min, int max) => source.Next(min, max);
    }

    public static class Time
    {
        /// <summary>The host runs a fixed 60 frames a second.</summary>
        public static float deltaTime => 1f / 60;
    }

    public enum KeyCode
    {
        A, D, E, G, H, Q, R, S, T, W, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow,
        Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, KeypadMinus, KeypadPlus
    }

    public static class Input
    {
        /// <summary>Keys down this frame, and keys let go this frame; the host sets both before each frame.</summary>
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyUp(KeyCode key) => released.Contains(key);
    }

    public static class Application
    {
        /// <summary>The scene asked for during this frame, which the host loads after it, and the quit request.</summary>
        internal static string sceneToLoad;
        internal static bool quitting;

        public static void LoadLevel(string name) => sceneToLoad = name;
        public static void LoadLevelAsync(string name) => sceneToLoad = name;
        public static void Quit() => quitting = true;
    }

    public class Sprite : Object
    {
    }

    public static class Resources
    {
        /// <summary>The art is missing: a sprite is a blank placeholder named by its path.</summary>
        public static Object Load(string path, Type systemTypeInstance) =>
            systemTypeInstance == typeof(Sprite) ? new Sprite { name = path } : null;
    }

    public class AudioClip : Object
    {
    }

    /// <summary>Stand-in for the sound device: each sound played is one line naming its clip.</summary>
    public class AudioSource : Component
    {
        internal static TextWriter output = Console.Out;

        public void PlayOneShot(AudioClip clip) => output.WriteLine("sound " + clip.name);
    }
}
