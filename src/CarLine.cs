/*
 * Draws the nav-mesh path from a CarNavMesh agent to a target each frame, as either a flat ribbon
 * mesh or a LineRenderer polyline. Whether the path is found decides the agent's setDest flag.
 * That flag makes the agent either walk toward its car or snap onto it. Spaw switches between the
 * two drawings and clears the inactive one.
 */
using UnityEngine;
using UnityEngine.AI;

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
		
		// If a path is found, the agent just follows the car. If not, the agent is sent to
		// navigate toward the car's position.
		if (NavMesh.CalculatePath(point.transform.position, target.position, 4, path)) {
			point.setDest = false;
		} else {
			point.setDest = true;
		}
		
		if (myDraw) {
			DrawRibbon();
		} else {
			DrawLine();
		}
	}

	public void Spaw() {
		myDraw = !myDraw;
		
		// Clearing the renderer that is no longer used keeps only one drawing of the path visible.
		if (myDraw) {
			lr.positionCount = 0;
		} else {
			_mesh.Clear();
		}
	}

	void DrawRibbon() {
		// Each corner gives two vertices, one on each side, and each segment between corners gives
		// two triangles. For example, 3 corners give 6 vertices and 12 indices.
		int vertexCount = path.corners.Length * 2;
		int indexCount = (path.corners.Length - 1) * 6;
		
		// With fewer than two corners there is no segment, so the previous mesh is left as it was.
		if (indexCount <= 0) {
			return;
		}

		if (_positions == null || _positions.Length != vertexCount) {
			_positions = new Vector3[vertexCount];
		}
		if (_colors == null || _colors.Length != vertexCount) {
			_colors = new Color[vertexCount];
		}
		if (_uv == null || _uv.Length != vertexCount) {
			_uv = new Vector2[vertexCount];
		}

        float pointZ = point.transform.position.z;
        float targetZ = target.position.z;

        for (int i = 0; i < path.corners.Length; i++) {
            Vector3 corner = path.corners[i];

            if (i != 0 && i != path.corners.Length - 1) {
                // The offset is the part of (corner − next corner) perpendicular to the chord from
                // the previous to the next corner. It points out from the chord toward the bend.
                Vector3 fromNext = corner - path.corners[i + 1];
                Vector3 offset = fromNext - Vector3.Project(fromNext, path.corners[i - 1] - path.corners[i + 1]);
                
                // The offset's x sign and the relative z of the agent and target decide which
                // vertex goes on which side. This keeps the even and odd vertices on consistent
                // sides for the triangle order below.
                if (offset.x >= 0f) {
                    if (pointZ <= targetZ) {   
                        _positions[i * 2] = corner + offset.normalized * width * 0.5f;
                        _positions[i * 2 + 1] = corner - offset.normalized * width * 0.5f;
                    } else {
                        _positions[i * 2] = corner - offset.normalized * width * 0.5f;
                        _positions[i * 2 + 1] = corner + offset.normalized * width * 0.5f;
                    }
                } else {
                    if (pointZ <= targetZ) {   
                        _positions[i * 2] = corner - offset.normalized * width * 0.5f;
                        _positions[i * 2 + 1] = corner + offset.normalized * width * 0.5f;
                    } else {
                        _positions[i * 2] = corner + offset.normalized * width * 0.5f;
                        _positions[i * 2 + 1] = corner - offset.normalized * width * 0.5f;
                    }
                }
            } else {
                Vector3 side;
                
                if (i == 0) {
                    // At the ends there is no chord, so the side direction is the right vector of
                    // the rotation that turns forward onto the end segment.
                    side = Quaternion.FromToRotation(Vector3.forward, path.corners[i + 1] - corner) * Vector3.right;
                } else {
                    side = Quaternion.FromToRotation(Vector3.forward, corner - path.corners[i - 1]) * Vector3.right;
                }
                
                _positions[i * 2] = corner + side * width * 0.5f;
                _positions[i * 2 + 1] = corner - side * width * 0.5f;
            }
            // v runs from 0 to 1 along the path. With 3 corners the values are 0, 0.5 and 1.
            _uv[i * 2] = new Vector2(0f, (float)i / (path.corners.Length - 1));
            _uv[i * 2 + 1] = new Vector2(1f, (float)i / (path.corners.Length - 1));
            _colors[i * 2] = Color.white;
            _colors[i * 2 + 1] = Color.white;
        }
        // The indices depend only on the corner count, so they are rebuilt only when it changes.
        // Segment i uses 2i, 2i+1, 2i+3 and 2i+3, 2i+2, 2i; for i = 0 that is 0, 1, 3, 3, 2, 0.
        if (_indices == null || _indices.Length != indexCount) {
            _indices = new int[indexCount];

            for (int i = 0; i < path.corners.Length - 1; i++) {
                _indices[i * 6] = i * 2;
                _indices[i * 6 + 1] = i * 2 + 1;
                _indices[i * 6 + 2] = (i + 1) * 2 + 1;
                _indices[i * 6 + 3] = (i + 1) * 2 + 1;
                _indices[i * 6 + 4] = (i + 1) * 2;
                _indices[i * 6 + 5] = i * 2;
            }
        }
        // Clear comes first so the new vertex count never conflicts with the old triangle indices.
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
        // Even vertices are drawn red and odd ones blue, so each side of the ribbon can be checked
        // by eye.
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
