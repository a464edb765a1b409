// Stand-in for Unity's renderer (UnityEngine.LineRenderer): holds the line's points; nothing draws them.
namespace UnityEngine;

public class LineRenderer : Component {
    Vector3[] positions = new Vector3[0];

    public int positionCount {
        get { return positions.Length; }
        set { System.Array.Resize(ref positions, value); }
    }

    public void SetPosition(int index, Vector3 position) => positions[index] = position;

    public Vector3 GetPosition(int index) => positions[index];
}
