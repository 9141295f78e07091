using UnityEngine;

public class setVertexColorsFromSprite : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// This runs every frame, so sprite colour changes reach every vertex; MeshFilter.mesh
		// works on a per-object copy.
		Mesh mesh=this.GetComponent<MeshFilter>().mesh;
		tk2dSprite sprite=this.GetComponent<tk2dSprite>();
		Vector3[] verts=mesh.vertices;
		Color[] colors=new Color[verts.Length];
		for(int i=0;i<verts.Length;i++) {
			colors[i]=sprite.color;
		}
		mesh.colors=colors;
	}
}
