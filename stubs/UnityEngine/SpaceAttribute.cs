// Stand-in for Unity's engine (UnityEngine.SpaceAttribute): a gap in the inspector.
using System;

namespace UnityEngine;

[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public class SpaceAttribute : Attribute {
    public SpaceAttribute(float height) {
    }
}
