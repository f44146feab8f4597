// Stand-in for the Unity engine, which cannot run here: only the members that src/, the DOTween
// replacement and the host call, with Unity's names. Scenes are built by the host; frames run in
// Application.Run. There is no renderer, navmesh or physics engine: see the README.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    internal virtual bool Dead => false;

    public static implicit operator bool(Object o) => o is not null && !o.Dead;

    // Clones a GameObject with its components' field values into the scene, then wakes it.
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
        var g = (GameObject)original;
        var clone = new GameObject(g.name + "(Clone)") { tag = g.tag, layer = g.layer };
        clone.components = g.components.Select(c =>
        {
            var copy = (Component)c.MemberwiseClone();
            copy.gameObject = clone;
            return copy;
        }).ToList();
        clone.transform.position = position;
        clone.transform.rotation = rotation;
        foreach (var b in clone.GetComponents<Behaviour>()) b.Call("Awake");
        return clone;
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public int layer;
    internal bool destroyed;
    bool active = true;
    internal List<Component> components = new();

    public GameObject(string name = "GameObject", params Type[] components)
    {
        this.name = name;
        Application.objects.Add(this);
        Add(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
        foreach (var t in components.Where(t => t != typeof(RectTransform)))
            Add((Component)Activator.CreateInstance(t));
    }

    internal override bool Dead => destroyed;
    public Transform transform => (Transform)components[0];
    public bool activeSelf => active && !destroyed;

    Component Add(Component c)
    {
        c.gameObject = this;
        components.Add(c);
        return c;
    }

    public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
    public void SetActive(bool value) => active = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    /// <summary>
    /// Searches only this object, unlike Unity, which also searches its children.
    /// </summary>
    public T GetComponentInChildren<T>() => GetComponent<T>();
    public T[] GetComponents<T>() => components.OfType<T>().ToArray();

    public void BroadcastMessage(string methodName, object value = null)
    {
        foreach (var b in GetComponents<Behaviour>()) b.Call(methodName, value);
    }

    public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName);

    /// <summary>
    /// An undefined tag just finds nothing here, unlike Unity, which throws.
    /// </summary>
    public static GameObject FindGameObjectWithTag(string tag) =>
        Application.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);
}

public enum SendMessageOptions { DontRequireReceiver }

public class Component : Object
{
    public GameObject gameObject;
    internal override bool Dead => gameObject.Dead;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public void BroadcastMessage(string methodName, object value = null) => gameObject.BroadcastMessage(methodName, value);
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;
    public Vector3 up => rotation * Vector3.up;
    public Vector3 forward => rotation * Vector3.forward;
}

public class RectTransform : Transform { }

public class Behaviour : Component
{
    public bool enabled = true;
    internal bool started;

    // Calls a method of this name, private ones too; an IEnumerator it returns runs as a coroutine.
    internal void Call(string methodName, object value = null)
    {
        var m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        // A missing method is skipped silently, unlike Unity's BroadcastMessage, whose default
        // RequireReceiver option logs an error.
        if (m == null) return;
        var p = m.GetParameters();
        if (m.Invoke(this, p.Length == 0 ? null : new[] { Convert.ChangeType(value, p[0].ParameterType) }) is IEnumerator e)
            ((MonoBehaviour)this).StartCoroutine(e);
    }
}

public class MonoBehaviour : Behaviour
{
    public Coroutine StartCoroutine(IEnumerator routine)
    {
        var c = new Coroutine { routine = routine, frame = Time.frameCount };
        if (c.Step()) Application.coroutines.Add(c);
        return c;
    }
}

public class Coroutine
{
    internal IEnumerator routine;
    internal float wait;
    internal int frame;

    internal bool Step()
    {
        if (!routine.MoveNext()) return false;
        wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
        return true;
    }
}

public class WaitForSeconds
{
    internal float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public static class Time
{
    public static float deltaTime;
    public static float timeScale = 1;
    public static int frameCount;
}

public static class Application
{
    public static string loadedLevelName;
    public static readonly List<GameObject> objects = new();
    public static readonly Dictionary<string, Action> scenes = new(StringComparer.OrdinalIgnoreCase);
    internal static readonly List<Coroutine> coroutines = new();

    public static void LoadLevel(string name)
    {
        foreach (var o in objects) o.destroyed = true;
        objects.Clear();
        coroutines.Clear();
        scenes[loadedLevelName = name]();
        foreach (var b in objects.SelectMany(o => o.GetComponents<Behaviour>()).ToArray()) b.Call("Awake");
    }

    // Runs a span of seconds in frames of 1/30 s: Start, Update, then coroutines.
    public static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 30); i++)
        {
            Time.frameCount++;
            Time.deltaTime = Time.timeScale / 30;
            foreach (var b in Live().Where(b => !b.started))
            {
                b.started = true;
                b.Call("Start");
            }
            foreach (var b in Live().Where(b => b.enabled)) b.Call("Update");
            foreach (var c in coroutines.ToArray())
                if (c.frame < Time.frameCount && (c.wait -= Time.deltaTime) <= 0 && !c.Step()) coroutines.Remove(c);
        }
    }

    static Behaviour[] Live() => objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<Behaviour>()).ToArray();
}

public static class Resources
{
    static readonly Dictionary<string, GameObject> prefabs = new();

    // Keeps a prefab out of the scene, to be loaded by path.
    public static void Register(string path, GameObject prefab)
    {
        Application.objects.Remove(prefab);
        prefabs[path] = prefab;
    }

    public static Object Load(string path) => prefabs.GetValueOrDefault(path);
}

public class SphereCollider : Component
{
    public float radius = 0.5f;
}

public struct RaycastHit
{
    public Vector3 point;
    public float distance;
    public Transform transform;
}

public struct LayerMask
{
    public int value;
    public static implicit operator int(LayerMask mask) => mask.value;
}

public static class Physics
{
    // The nearest sphere collider in front of the ray, on a layer in the mask.
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
    {
        hitInfo = default;
        var d = direction.normalized;
        foreach (var o in Application.objects)
        {
            var s = o.GetComponent<SphereCollider>();
            if (!o.activeSelf || s == null || (layerMask & 1 << o.layer) == 0) continue;
            var toCenter = o.transform.position - origin;
            float along = Vector3.Dot(toCenter, d), inside = s.radius * s.radius - toCenter.sqrMagnitude + along * along;
            if (inside < 0) continue;
            float t = along - (float)Math.Sqrt(inside);
            if (t < 0 || t > maxDistance || hitInfo.transform && t >= hitInfo.distance) continue;
            hitInfo = new RaycastHit { point = origin + d * t, distance = t, transform = o.transform };
        }
        return hitInfo.transform;
    }
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 one => new Vector3(1, 1, 1);
    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 forward => new Vector3(0, 0, 1);
    public float sqrMagnitude => Dot(this, this);
    public float magnitude => (float)Math.Sqrt(sqrMagnitude);
    /// <summary>
    /// A zero vector gives NaN components here, unlike Unity, which returns the zero vector.
    /// </summary>
    public Vector3 normalized => this * (1 / magnitude);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
    public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
}

public struct Quaternion
{
    public float x, y, z, w;

    public Quaternion(float x, float y, float z, float w) => (this.x, this.y, this.z, this.w) = (x, y, z, w);

    public static Quaternion identity => new Quaternion(0, 0, 0, 1);

    public static Quaternion AngleAxis(float angle, Vector3 axis)
    {
        var v = axis.normalized * (float)Math.Sin(angle * Math.PI / 360);
        return new Quaternion(v.x, v.y, v.z, (float)Math.Cos(angle * Math.PI / 360));
    }

    // Turns about z, then x, then y.
    public static Quaternion Euler(float x, float y, float z) =>
        AngleAxis(y, Vector3.up) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, Vector3.forward);

    public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
    {
        var q = new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
        float m = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
        return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
    }

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
        a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        var u = new Vector3(q.x, q.y, q.z);
        var t = Vector3.Cross(u, v) * 2;
        return v + t * q.w + Vector3.Cross(u, t);
    }
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a = 1) => (this.r, this.g, this.b, this.a) = (r, g, b, a);

    public static Color red => new Color(1, 0, 0);
    public static Color green => new Color(0, 1, 0);
    public static Color cyan => new Color(0, 1, 1);
}

public static class Random
{
    static readonly System.Random random = new();
    public static int Range(int min, int max) => random.Next(min, max);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    /// <summary>
    /// Draws nothing, unlike Unity, which draws in the scene view.
    /// </summary>
    public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
}

public static class Gizmos
{
    public static Color color;
    public static void DrawSphere(Vector3 center, float radius) { }
}

// Moves straight toward its destination: there is no navmesh here.
public class NavMeshAgent : Behaviour
{
    public float speed = 3.5f;
    Vector3? destination;
    bool stopped;

    public bool SetDestination(Vector3 target) { destination = target; return true; }

    public void Stop() => stopped = true;
    public void Resume() => stopped = false;

    void Update()
    {
        if (stopped || destination == null) return;
        var d = destination.Value - transform.position;
        float step = speed * Time.deltaTime;
        transform.position = d.magnitude <= step ? destination.Value : transform.position + d.normalized * step;
    }
}

public class Animation : Behaviour
{
    public string playing;

    /// <summary>
    /// Always true here. Unity returns false when no such clip can be played.
    /// </summary>
    public bool Play(string animation) { playing = animation; return true; }
}

public class Animator : Behaviour { }

public class Texture : Object { }
