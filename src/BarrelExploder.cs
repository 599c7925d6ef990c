/*
 * Shows fire where the barrel is hit and explodes it after a delay or after repeated hits, then
 * deactivates the whole object five seconds later.
 */
using UnityEngine;

public class BarrelExploder : MonoBehaviour {
	public float waitToExplode = 2.0f;
	public GameObject cubeExplosion,fireParticle,barrel;
	public MeshCollider meshCollider;
	int hitCount;
	public void initExplosion(Vector3 point)
	{
		fireParticle.transform.position = point;
		fireParticle.SetActive(true);
		hitCount++;
			// The first hit schedules the delayed explosion, and a fourth hit explodes it at once.
			if(hitCount>3)
				explode();
			else if(hitCount==1)
				Invoke("explode",waitToExplode);
	}
	
	public void explode () {
		barrel.SetActive(false);
		fireParticle.SetActive(false);
		cubeExplosion.SetActive(true);
		meshCollider.enabled = false;
		Invoke("deactiveself",5.0f);
	}

	void deactiveself()
	{
		gameObject.SetActive(false);
	}
}
