using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Draws the NavMesh path from the helper point to the target, either as a ribbon mesh or with the
/// LineRenderer.
/// </summary>
public class CarLine : MonoBehaviour {
	public Transform target;
	public CarNavMesh point;

	NavMeshPath path;
	float elapsed;

	Mesh _mesh;
	Vector3[] _positions;
	Color[] _colors;
	Vector2[] _uv;
	int[] _indices;
	LineRenderer lr;

	public bool myDraw = true;
	public float width = 1;
	
	void Start () {
		path = new NavMeshPath();
		elapsed = 0;
		_mesh = GetComponent<MeshFilter>().mesh;
		lr = GetComponent<LineRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		if (target == null || point == null) {
			return;
		}
		
		elapsed += Time.deltaTime;
		
		// 4 is passed as the area mask. When no path is found, the helper is told to navigate
		// toward the car itself instead of snapping to it.
		if (NavMesh.CalculatePath(point.transform.position, target.position, 4, path)) {
			point.setDest = false;
		} else {
			point.setDest = true;
		}
		
		// myDraw true builds the ribbon mesh; false feeds the LineRenderer.
		if (myDraw) {
			LineRender();
		} else {
			DrawLine();
		}
	}

	/// <summary>
	/// Clears what the mode just switched away from left behind, so the two drawings never show
	/// together.
	/// </summary>
	public void Spaw() {
		myDraw = !myDraw;
		
		if (myDraw) {
			lr.positionCount = 0;
		} else {
			_mesh.Clear();
		}
	}

	void LineRender() {
		// Two vertices per corner and six indices per segment: 4 corners give 8 vertices and 18
		// indices. With fewer than two corners nothing is rebuilt, and the previous mesh stays.
		int num = path.corners.Length * 2;
		int num2 = (path.corners.Length - 1) * 6;
		
		if (num2 <= 0) {
			return;
		}

		if (_positions == null || _positions.Length != num) {
			_positions = new Vector3[num];
		}
		if (_colors == null || _colors.Length != num) {
			_colors = new Color[num];
		}
		if (_uv == null || _uv.Length != num) {
			_uv = new Vector2[num];
		}

        float z = point.transform.position.z;
        float z2 = target.position.z;

        for (int i = 0; i < path.corners.Length; i++) {
            Vector3 vector = path.corners[i];

            // An inner corner is offset at right angles to the line between its neighbours. The x
            // sign and the z order of the ends decide which vertex goes to which side, so the pair
            // order stays consistent along the strip.
            if (i != 0 && i != path.corners.Length - 1) {
                Vector3 vector2 = (vector - path.corners[i + 1]);
                Vector3 vector3 = vector2 - Vector3.Project(vector2, path.corners[i - 1] - path.corners[i + 1]);
                
                if (vector3.x >= 0f) {
                    if (z <= z2) {   
                        _positions[i * 2] = vector + vector3.normalized * width * 0.5f;
                        _positions[i * 2 + 1] = vector - vector3.normalized * width * 0.5f;
                    } else {
                        _positions[i * 2] = vector - vector3.normalized * width * 0.5f;
                        _positions[i * 2 + 1] = vector + vector3.normalized * width * 0.5f;
                    }
                } else {
                    if (z <= z2) {   
                        _positions[i * 2] = vector - vector3.normalized * width * 0.5f;
                        _positions[i * 2 + 1] = vector + vector3.normalized * width * 0.5f;
                    } else {
                        _positions[i * 2] = vector + vector3.normalized * width * 0.5f;
                        _positions[i * 2 + 1] = vector - vector3.normalized * width * 0.5f;
                    }
                }
            } else {
                Vector3 vector4;
                
                // End corners take their side direction from the first or last segment.
                if (i == 0) {
                    vector4 = Quaternion.FromToRotation(Vector3.forward, path.corners[i + 1] - vector) * Vector3.right;
                } else {
                    vector4 = Quaternion.FromToRotation(Vector3.forward, vector - path.corners[i - 1]) * Vector3.right;
                }
                
                _positions[i * 2] = vector + vector4 * width * 0.5f;
                _positions[i * 2 + 1] = vector - vector4 * width * 0.5f;
            }
            // V runs from 0 to 1 along the path: 3 corners give 0, 0.5, 1.
            _uv[i * 2] = new Vector2(0f, (float)i / (float)(path.corners.Length - 1));
            _uv[i * 2 + 1] = new Vector2(1f, (float)i / (float)(path.corners.Length - 1));
            _colors[i * 2] = Color.white;
            _colors[i * 2 + 1] = Color.white;
        }
        // Indices depend only on the corner count, so they are rebuilt only when it changes.
        if (_indices == null || _indices.Length != num2) {
            _indices = new int[num2];

            // Each segment becomes two triangles from its four vertices.
            for (int i = 0; i < path.corners.Length - 1; i++) {
                _indices[i * 6] = i * 2;
                _indices[i * 6 + 1] = i * 2 + 1;
                _indices[i * 6 + 2] = (i + 1) * 2 + 1;
                _indices[i * 6 + 3] = (i + 1) * 2 + 1;
                _indices[i * 6 + 4] = (i + 1) * 2;
                _indices[i * 6 + 5] = i * 2;
            }
        }
        // Clearing first stops old triangles from indexing past a shorter new vertex array.
        _mesh.Clear();
        _mesh.vertices = _positions;
        _mesh.colors = _colors;
        _mesh.uv = _uv;
        _mesh.triangles = _indices;
    }

    void DrawLine() {
        lr.positionCount = path.corners.Length;

        for (int i = 0; i < path.corners.Length; i++) {
            lr.SetPosition(i, path.corners[i]);
        }
    }

    void OnDrawGizmos() {
        if (_positions != null) {
            for (int i = 0; i < _positions.Length; i++) {
                if (i % 2 == 0) {
                    Gizmos.color = Color.red;
                } else {
                    Gizmos.color = Color.blue;
                }
                
                Gizmos.DrawSphere(_positions[i], 0.2f);
            }
        }
    }
}
