// Stand-in for Unity's engine (UnityEngine.MonoBehaviour): the engine calls a script's messages by name.
using System.Reflection;

namespace UnityEngine;

public class MonoBehaviour : Component {
    internal bool enabledOnce;
    internal bool started;

    internal void Send(string message) => GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
}
