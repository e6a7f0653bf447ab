/*
 * Builds a hemisphere sky dome mesh that is viewed from inside, and keeps it centred horizontally
 * on the player. When there is no player, it centres once on the main camera instead. The mesh is
 * rebuilt whenever radius changes. Each ring is made of two half-circles with their own seam
 * vertices, mapped to the upper and lower halves of the texture.
 */
using UnityEngine;

public class SkyDomeManager : MonoBehaviour {
	public float radius;
	public int divisionsAround;
	public int divisionsUp;
	private float lastRadius;   // to check if it's changed
	private bool centered;

	
	// first generate vertices
	public void Start() {
		CalculateDome();
		lastRadius = radius;
	}
	
	//do proper centering
	public void Update() {
		// The player is searched for by tag every frame. The dome keeps its own height and follows
		// only x and z.
		GameObject playerObject = GameObject.FindGameObjectWithTag("player");

		if (playerObject != null) {	// player is on group, center with player
			transform.position = new Vector3(playerObject.transform.position.x, transform.position.y, playerObject.transform.position.z);
		} else {	// player is off scene, center on camera
			if (!centered) {
				transform.position = new Vector3(Camera.main.transform.position.x, transform.position.y, Camera.main.transform.position.z);
				centered = true;
			}
		}
		
		if (lastRadius != radius) {
			CalculateDome();
			lastRadius = radius;
		}
	}
	
	public void CalculateDome() {
		// Rounds odd values down to even: 7 becomes 6, and 8 stays 8.
		divisionsAround = (divisionsAround | 1) - 1;
		
		// Each ring has two halves of halfSize+1 vertices. With 8 divisions, that gives 5+5 = 10 =
		// 8+2.
		Vector3[] verts = new Vector3[divisionsUp * (divisionsAround + 2)];
		Vector3[] normals = new Vector3[verts.Length];
		Vector2[] uvs = new Vector2[verts.Length];
		// u and e inset the horizontal UV range by 1/256 from each edge.
		float u = 0.5f / 128f;
		float e = 1 - 1 / 256f;
		int halfSize = divisionsAround / 2;
		
		int ind = 0;
		for (int n = 0; n < divisionsUp; n++) {
			// first half
			for (int m = 0; m < halfSize + 1; m++) {
				// phi runs from 0 at the top to π/2 at the rim. divisionsUp must be at least 2 and
				// halfSize at least 1 to avoid dividing by zero.
				float phi = Mathf.PI / 2 * n / (divisionsUp - 1);
				float theta = Mathf.PI * m / halfSize;
				Vector3 v = new Vector3(Mathf.Sin(phi) * Mathf.Cos(theta), Mathf.Cos(phi), Mathf.Sin(phi) * Mathf.Sin(theta));
				verts[ind] = v * radius;
				// Normals point inward, which suits viewing from inside the dome.
				normals[ind] = -v;
				uvs[ind] = new Vector2(Mathf.Lerp(u, e, 1f * m / halfSize), 0.5f - 0.5f * n / (divisionsUp - 1));
				ind++;
			}
			for (int m = 0; m < halfSize + 1; m++) {
				float phi = Mathf.PI / 2 * n / (divisionsUp - 1);
				float theta = Mathf.PI + Mathf.PI * m / halfSize;
				Vector3 v = new Vector3(Mathf.Sin(phi) * Mathf.Cos(theta), Mathf.Cos(phi), Mathf.Sin(phi) * Mathf.Sin(theta));
				verts[ind] = v * radius;
				normals[ind] = -v;
				uvs[ind] = new Vector2(Mathf.Lerp(e, u, 1f * m / halfSize), 0.5f + 0.5f * n / (divisionsUp - 1));
				ind++;
			}
		}
				
		int[] tris = new int[(divisionsUp - 1) * (divisionsAround + 1) * 2 * 3];
		int triInd = 0;
		
		int offset = 0;
		for (int row = 0; row < divisionsUp - 1; row++) {
			int curr = offset;
			int up = curr + (divisionsAround + 2);
			int upRight = up + 1;
			int right = curr + 1;
			for (int x = 0; x < halfSize; x++) {
				tris[triInd++] = curr;
				tris[triInd++] = up;
				tris[triInd++] = upRight;
				tris[triInd++] = upRight;
				tris[triInd++] = right;
				tris[triInd++] = curr;
				curr++;
				up++;
				upRight++;
				right++;
			}
			// Skips the last vertex of the first half, so no quad joins the two halves.
			curr++;
			up++;
			upRight++;
			right++;
			for (int x = 0; x < halfSize; x++) {
				tris[triInd++] = curr;
				tris[triInd++] = up;
				tris[triInd++] = upRight;
				tris[triInd++] = upRight;
				tris[triInd++] = right;
				tris[triInd++] = curr;
				curr++;
				up++;
				upRight++;
				right++;
			}
			offset += divisionsAround + 2;
		}

		MeshFilter comp = (MeshFilter)GetComponent(typeof(MeshFilter));
		
		comp.mesh.vertices = verts;
		comp.mesh.normals = normals;
		comp.mesh.uv = uvs;
		comp.mesh.triangles = tris;
	}
}
