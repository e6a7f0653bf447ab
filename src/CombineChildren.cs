/*
 * At start, gathers every enabled mesh renderer under this object, including its own, groups their
 * submeshes by shared material, merges each group with MeshCombineUtility and hides the source
 * renderers. With one material, the merged mesh goes on this object; with several, one new child
 * object per material holds each merged mesh.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Mesh/Combine Children")]
public class CombineChildren : MonoBehaviour {
	  void Start () {
		Component[]filters = GetComponentsInChildren( typeof(MeshFilter) );
		Matrix4x4 myTransform = transform.worldToLocalMatrix;
		Hashtable materialToMesh = new Hashtable();
		
		for (int i=0;i<filters.Length;i++) {
			  MeshFilter filter = (MeshFilter)filters[i];
			Renderer curRenderer = filters[i].renderer;
			MeshCombineUtility.MeshInstance instance = new MeshCombineUtility.MeshInstance ();
			instance.mesh = filter.sharedMesh;
			if (curRenderer != null && curRenderer.enabled && instance.mesh != null) {
				  // Maps the child's vertices into this object's local space, because the merged
				  // mesh is drawn with this object's transform or with a zero-offset child's
				  // transform.
				  instance.transform = myTransform * filter.transform.localToWorldMatrix;
				
					Material[] materials = curRenderer.sharedMaterials;
					  for (int m=0;m<materials.Length;m++) {
						// Clamps to the last submesh when there are more materials than submeshes:
						// three materials on a two-submesh mesh give indices 0, 1, 1.
						instance.subMeshIndex = System.Math.Min(m, instance.mesh.subMeshCount - 1);
		
						ArrayList objects = (ArrayList)materialToMesh[materials[m]];
						if (objects != null) {
							  objects.Add(instance);
						}
						else {
							  objects = new ArrayList ();
							objects.Add(instance);
							  materialToMesh.Add(materials[m], objects);
						}
					}
					
					// The source renderer is hidden so its geometry is not drawn again alongside
					// the merged mesh.
					curRenderer.enabled = false;
				}
			}
			
			foreach (DictionaryEntry de in materialToMesh) {
			  ArrayList elements = (ArrayList)de.Value;
			MeshCombineUtility.MeshInstance[] instances = (MeshCombineUtility.MeshInstance[])elements.ToArray(typeof(MeshCombineUtility.MeshInstance));
			
			if (materialToMesh.Count == 1) {
				if (GetComponent(typeof(MeshFilter)) == null)
					  gameObject.AddComponent( typeof(MeshFilter) );
				if (GetComponent("MeshRenderer") == null)
					  gameObject.AddComponent("MeshRenderer");
				
				MeshFilter filter = (MeshFilter)GetComponent(typeof(MeshFilter));
				filter.mesh = MeshCombineUtility.Combine(instances);
				renderer.material = (Material)de.Key;
				renderer.enabled = true;
			}
			else {
				GameObject go = new GameObject("Combined mesh");
				go.transform.parent = transform;
				// An identity local transform keeps the already-local vertices in place.
				go.transform.localScale = Vector3.one;
				go.transform.localRotation = Quaternion.identity;
				go.transform.localPosition = Vector3.zero;
				go.AddComponent( typeof(MeshFilter) );
				go.AddComponent("MeshRenderer");
				
				go.renderer.material = (Material)de.Key;
				MeshFilter filter = (MeshFilter)go.GetComponent(typeof(MeshFilter));
				filter.mesh = MeshCombineUtility.Combine (instances);
				}
		}	
	}
}
