/*
 * Only logs a fixed message when its particles collide with something.
 */
using UnityEngine;

public class BloodParticleCollision : MonoBehaviour {

	void OnParticleCollision(GameObject other) {
		Debug.Log ("Message ................");
		}
}
