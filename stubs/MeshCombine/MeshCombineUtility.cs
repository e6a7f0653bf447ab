// Stand-in for the engine's standard-assets MeshCombineUtility: one mesh holding every instance's
// vertices moved through its matrix, with the triangles of its submesh re-indexed.
using System.Collections.Generic;
using UnityEngine;

public class MeshCombineUtility {
	public struct MeshInstance {
		public Mesh mesh;
		public int subMeshIndex;
		public Matrix4x4 transform;
	}

	public static Mesh Combine(MeshInstance[] combines) {
		List<Vector3> vertices = new List<Vector3>();
		List<Vector3> normals = new List<Vector3>();
		List<Vector2> uv = new List<Vector2>();
		List<int> triangles = new List<int>();
		foreach (MeshInstance instance in combines) {
			if (instance.mesh == null) continue;
			int offset = vertices.Count;
			Vector3[] meshVertices = instance.mesh.vertices;
			for (int i = 0; i < meshVertices.Length; i++) {
				vertices.Add(instance.transform.MultiplyPoint3x4(meshVertices[i]));
				normals.Add(i < instance.mesh.normals.Length ? instance.transform.MultiplyVector(instance.mesh.normals[i]).normalized : Vector3.up);
				uv.Add(i < instance.mesh.uv.Length ? instance.mesh.uv[i] : Vector2.zero);
			}
			foreach (int index in instance.mesh.GetTriangles(instance.subMeshIndex)) triangles.Add(index + offset);
		}
		// The combined mesh gets only positions, normals, uv and triangles; the standard-assets
		// version also copies tangents, colors and the second uv set.
		Mesh mesh = new Mesh();
		mesh.name = "Combined Mesh";
		mesh.vertices = vertices.ToArray();
		mesh.normals = normals.ToArray();
		mesh.uv = uv.ToArray();
		mesh.triangles = triangles.ToArray();
		return mesh;
	}
}
