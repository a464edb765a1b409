// Stand-in for Unity's engine (UnityEngine.GameObject): the scene is the list of live GameObjects.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class GameObject : Object {
    internal static readonly List<GameObject> scene = new();
    internal readonly List<Component> components = new();
    internal bool kept;

    public GameObject() {
        scene.Add(this);
        transform = AddComponent<Transform>();
    }

    public Transform transform { get; }

    public bool activeSelf { get; private set; } = true;

    public void SetActive(bool value) => activeSelf = value;

    /// <summary>
    /// As Unity does: Awake at once, then OnEnable unless Awake destroyed the object.
    /// </summary>
    public T AddComponent<T>() where T : Component, new() {
        T component = new T { gameObject = this };
        components.Add(component);

        if (component is MonoBehaviour behaviour) {
            behaviour.Send("Awake");

            if (!destroyed) {
                behaviour.enabledOnce = true;
                behaviour.Send("OnEnable");
            }
        }
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// The components of the live, active objects, which the engine runs and finds.
    /// </summary>
    internal static IEnumerable<Component> ActiveComponents() => scene.Where(go => go.activeSelf).SelectMany(go => go.components);
}
