using UnityEngine;

/// <summary>
/// Enabled on a dead animal, it removes the body after a short while.
/// </summary>
public class RagdollDisappearnce : MonoBehaviour
{
	public float disappearAfter = 3f;

	void OnEnable()
	{
		Destroy(gameObject, disappearAfter);
	}
}
