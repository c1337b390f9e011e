/*
 * Every frame, in the editor as well, bakes the skinned mesh and moves each child transform to the
 * vertex with the same index.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Puppet2D_Bakedmesh : MonoBehaviour {
	public SkinnedMeshRenderer skin;

	void Start () {
		skin = transform.GetComponent<SkinnedMeshRenderer>();
	}

	void Update () {
		if(skin){
			var mesh = new Mesh(); 
			skin.BakeMesh(mesh);
			int i =0;
			foreach(Transform t in transform){
				// A NaN vertex leaves its child where it was.
				if(!float.IsNaN(mesh.vertices[i].x)){
					t.localPosition = mesh.vertices[i];
				}else{
					Debug.LogWarning("vertex "+i +" is corrupted");
				}
				i++;
			}
			// The temporary mesh is destroyed each frame so baked meshes do not pile up.
			DestroyImmediate(mesh);
		}
	}
}
