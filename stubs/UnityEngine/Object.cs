// Stand-in for Unity's engine (UnityEngine.Object): a destroyed object reads as null, as in Unity.
using System.Linq;

namespace UnityEngine;

public class Object {
    internal bool destroyed;

    public static implicit operator bool(Object obj) => !ReferenceEquals(obj, null) && !obj.destroyed;

    public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;

    public static bool operator !=(Object a, Object b) => !(a == b);

    public override bool Equals(object other) => base.Equals(other);

    public override int GetHashCode() => base.GetHashCode();

    /// <summary>
    /// Destroys a GameObject and its components; a behaviour that had OnEnable gets OnDisable.
    /// </summary>
    public static void DestroyImmediate(Object obj) {
        if (obj is GameObject go) {
            GameObject.scene.Remove(go);

            foreach (Component component in go.components) {
                if (component is MonoBehaviour behaviour && behaviour.enabledOnce) {
                    behaviour.Send("OnDisable");
                }
                component.destroyed = true;
            }
        }
        obj.destroyed = true;
    }

    public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

    public static T FindObjectOfType<T>() where T : Object => GameObject.ActiveComponents().OfType<T>().FirstOrDefault();
}
