/*
 * Shatters this object's mesh into separate single-triangle pieces that fly apart under physics,
 * either when an object tagged Bullet collides with it or when brakeMeshByForce is called.
 * isCollided makes the collision path start the split only once. The original renderer is hidden
 * at once and the object is destroyed 0.4 seconds later.
 */
using UnityEngine;
using System.Collections;

public class BrakeMesh : MonoBehaviour {
	bool isCollided;
		void Start () {
		}
		
		
		public void brakeMeshByForce()
		{
			isCollided = true;
			StartCoroutine(SplitMesh());
		}
		void OnCollisionEnter(Collision collisionInfo)
		{
			Debug.Log(collisionInfo.gameObject.name);
			if	(collisionInfo.gameObject.tag == "Bullet" && !isCollided) 
			{
					isCollided = true;
				StartCoroutine(SplitMesh ());
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.GLASS_BREAKING_SOUND);
					
			}
		}
		IEnumerator SplitMesh()
		{
			MeshFilter MF = GetComponent<MeshFilter>();
			MeshRenderer MR = GetComponent<MeshRenderer>();
			
			Mesh M = MF.mesh;
			
			Vector3[] verts = M.vertices;
			Vector3[] normals = M.normals;
			Vector2[] uvs = M.uv;
			for (int submesh = 0; submesh < M.subMeshCount; submesh++) {
				
				int[] indices = M.GetTriangles(submesh);
				
				// Steps 24 indices, that is eight triangles, at a time, so only the first triangle
				// of every eight becomes a piece; e.g. 48 indices yield two pieces.
				for (int i = 0; i < indices.Length; i += 24) {
					Vector3[] newVerts = new Vector3[3];
					Vector3[] newNormals = new Vector3[3];
					Vector2[] newUvs = new Vector2[3];
					for (int n = 0; n < 3; n++) {
						int index = indices[i + n];
						newVerts[n] = verts[index];
						newUvs[n] = uvs[index];
						newNormals[n] = normals[index];
					}
					
					Mesh mesh = new Mesh();
					mesh.vertices = newVerts;
					mesh.normals = newNormals;
					mesh.uv = newUvs;
					
					// Listing the triangle in both windings makes the piece visible from either
					// side.
					mesh.triangles = new int[] { 0, 1, 2, 2, 1, 0};
					
					GameObject GO = new GameObject("Triangle " + (i/3));
					GO.transform.position = transform.position;
					GO.transform.rotation = transform.rotation;
					GO.transform.localScale = transform.localScale;
					GO.AddComponent<MeshRenderer>().material = MR.materials[submesh];
					GO.AddComponent<MeshFilter>().mesh = mesh;
					GO.AddComponent<BoxCollider>();
					GO.AddComponent<Rigidbody>().AddExplosionForce(10.0f, transform.position, 30f);
					// Each piece is destroyed after 1 to 4 seconds.
					Destroy(GO, 1.0f + Random.Range(0.0f, 3.0f));
				}
			}
			
			MR.enabled = false;
			yield return new WaitForSeconds(0.4f);
			Time.timeScale=1.0f;
			Destroy(gameObject);
		}
}
