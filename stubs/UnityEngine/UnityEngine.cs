// Stand-in for the Unity engine, which is not rebuilt: only the members the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine;

public class Object
{
    public string name;
}

public class GameObject : Object
{
    bool active = true;
    internal readonly List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
    }

    public Transform transform { get; }
    public bool activeInHierarchy => active && transform.parent?.gameObject.activeInHierarchy != false;

    public void SetActive(bool value) => active = value;

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        // Awake runs at once even on an inactive object, whereas Unity waits until the object is
        // active.
        component.Call("Awake", null);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T GetComponentInParent<T>() where T : class => GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>();

    /// <summary>
    /// A message that no behaviour handles is dropped silently; Unity's default logs an error.
    /// </summary>
    public void SendMessage(string methodName, object value = null)
    {
        foreach (var behaviour in components.OfType<Behaviour>().ToArray())
        {
            if (activeInHierarchy && behaviour.enabled) behaviour.Call(methodName, value);
        }
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public new string name => gameObject.name;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    /// <summary>
    /// Includes components on inactive objects, which Unity's parameterless overload skips.
    /// </summary>
    public T[] GetComponentsInChildren<T>() => gameObject.components.OfType<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();

    internal void Call(string methodName, object value)
    {
        var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
    }
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    public static void print(object message) => Debug.Log(message);
}

public class Transform : Component
{
    internal Transform parent;
    internal readonly List<Transform> children = new();
    /// <summary>
    /// A plain world position, so moving a parent leaves its children in place, unlike in Unity.
    /// </summary>
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;

    public Matrix4x4 localToWorldMatrix => new(N.Matrix4x4.CreateFromQuaternion(new(rotation.x, rotation.y, rotation.z, rotation.w)) * N.Matrix4x4.CreateTranslation(position.x, position.y, position.z));
    public Matrix4x4 worldToLocalMatrix => localToWorldMatrix.inverse;

    public void SetParent(Transform newParent)
    {
        parent = newParent;
        parent?.children.Add(this);
    }

    public void SetPositionAndRotation(Vector3 position, Quaternion rotation) => (this.position, this.rotation) = (position, rotation);
}

public class Renderer : Component
{
    public bool enabled = true;
    public Material sharedMaterial;
    /// <summary>
    /// Returns the shared material, whereas Unity's getter hands back a copy for each renderer.
    /// </summary>
    public Material material { get => sharedMaterial; set => sharedMaterial = value; }
}

public class MeshRenderer : Renderer { }

public class SkinnedMeshRenderer : Renderer
{
    public Mesh sharedMesh;
    public Transform[] bones;
}

public class Collider : Component { }

public class Material : Object { }

public class Mesh : Object
{
    BoneWeight[] weights = { };
    public Vector3[] vertices = { };
    public int subMeshCount = 1;
    public Matrix4x4[] bindposes;
    public int vertexCount => vertices.Length;

    public BoneWeight[] boneWeights
    {
        get => weights;
        set => weights = value.Length == vertexCount ? value : throw new ArgumentException("one bone weight per vertex");
    }

    public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
    {
        vertices = combine.SelectMany(c => c.mesh.vertices.Select(v => useMatrices ? c.transform.MultiplyPoint3x4(v) : v)).ToArray();
        subMeshCount = mergeSubMeshes ? 1 : combine.Sum(c => c.mesh.subMeshCount);
    }

    // Bounds serve culling, which the stand-in does not do.
    public void RecalculateBounds() { }
}

public struct BoneWeight
{
    public int boneIndex0, boneIndex1, boneIndex2, boneIndex3;
}

public struct CombineInstance
{
    public Mesh mesh;
    public Matrix4x4 transform;
}

public record struct Vector3(float x, float y, float z)
{
    public override string ToString() => $"({x}, {y}, {z})";
}

public record struct Quaternion(float x, float y, float z, float w)
{
    public static Quaternion identity => new(0, 0, 0, 1);
}

public record struct Matrix4x4(N.Matrix4x4 m)
{
    public Matrix4x4 inverse => N.Matrix4x4.Invert(m, out var i) ? new(i) : default;

    public Vector3 MultiplyPoint3x4(Vector3 point)
    {
        var v = N.Vector3.Transform(new(point.x, point.y, point.z), m);
        return new(v.X, v.Y, v.Z);
    }
}

public static class PlayerPrefs
{
    /// <summary>
    /// Kept in memory only, so it starts empty in each process; Unity saves it to disk.
    /// </summary>
    static readonly Dictionary<string, int> ints = new();

    public static bool HasKey(string key) => ints.ContainsKey(key);

    public static void SetInt(string key, int value) => ints[key] = value;

    public static void DeleteAll() => ints.Clear();
}

public static class Time
{
    public static float timeScale = 1f;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}
