// Stand-in for Unity's engine (UnityEngine.Component).
namespace UnityEngine;

public class Component : Object {
    /// <summary>
    /// Settable inside this assembly; in Unity it is read-only.
    /// </summary>
    public GameObject gameObject { get; internal set; }

    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}
