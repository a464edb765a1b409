// Stand-in for Unity's engine (UnityEngine.HeaderAttribute): a heading in the inspector.
using System;

namespace UnityEngine;

public class HeaderAttribute : Attribute {
    public HeaderAttribute(string header) {
    }
}
