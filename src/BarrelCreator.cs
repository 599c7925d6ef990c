/*
 * Spawns Object_ at this marker's position and rotation on Start, then deactivates the marker.
 */
using UnityEngine;

public class BarrelCreator : MonoBehaviour {
		public GameObject Object_;
		void Start () {
			Instantiate(Object_,gameObject.transform.position,gameObject.transform.rotation);
			gameObject.SetActive(false);
		}
		

}
