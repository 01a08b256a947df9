/*
 * Rewrites the UV coordinates of this object's mesh once at start. Each block of four vertices
 * samples one cell of a texture split into thirds, filling the six cells of the lower two rows of
 * a 3x3 grid, with a 0.001 gap between neighbouring cells.
 */
using UnityEngine;

public class CubeTexture : MonoBehaviour {
	
	void Start () {
		Mesh mesh = GetComponent<MeshFilter> ().mesh;
		// The array is sized to the mesh's vertex count, but indices up to 23 are written, so the
		// mesh needs at least 24 vertices; any vertex past 23 keeps (0,0).
		Vector2[] uv = new Vector2[mesh.vertices.Length];
		uv [0] = new Vector2 (0 ,0);
		uv [1] = new Vector2 (0.333f, 0);
		uv [2] = new Vector2 (0, 0.333f);
		uv [3] = new Vector2 (0.333f, 0.333f);

		// Indices 4–11 fill the middle and right cells of the bottom row; within each block the
		// corners are not assigned in index order.
		uv [4] = new Vector2 (0.334f, 0.333f);
		uv [5] = new Vector2 (0.666f, 0.333f);
		uv [8] = new Vector2 (0.334f, 0);
		uv [9] = new Vector2 (0.666f, 0);
		uv [6] = new Vector2 (1, 0);
		uv [7] = new Vector2 (0.667f, 0);
		uv [10] = new Vector2 (1, 0.333f);
		uv [11] = new Vector2 (0.667f, 0.333f);

		// Indices 12–23 fill the left, middle and right cells of the row from 0.334 to 0.666.
		uv [12] = new Vector2 (0, 0.334f);
		uv [13] = new Vector2 (0, 0.666f);
		uv [14] = new Vector2 (0.333f, 0.666f);
		uv [15] = new Vector2 (0.333f, 0.334f);

		uv [16] = new Vector2 (0.334f, 0.334f);
		uv [17] = new Vector2 (0.334f, 0.666f);
		uv [18] = new Vector2 (0.666f, 0.666f);
		uv [19] = new Vector2 (0.666f, 0.334f);
		uv [20] = new Vector2 (0.667f, 0.334f);
		uv [21] = new Vector2 (0.667f, 0.666f);
		uv [22] = new Vector2 (1, 0.666f);
		uv [23] = new Vector2 (1, 0.334f);
		mesh.uv=uv;


	}

	void Update () {
		
	}
}
