using UnityEngine;

/// <summary>
/// Knows the active player and makes the blood effects of hits.
/// </summary>
public class ModeController : MonoBehaviour
{
	public static bool isStoryModeActive;
	public GameObject player;
	public GameObject bloodEffect, headShotBloodEffect;

	public GameObject getActivePlayer()
	{
		return player;
	}

	/// <summary>
	/// The active player's damage handler, or null when the player has none.
	/// </summary>
	public vp_DamageHandler getDamageHandler()
	{
		return player ? player.GetComponent<vp_DamageHandler>() : null;
	}

	/// <summary>
	/// A copy of the blood effect for the hit, or null when there is no such effect.
	/// </summary>
	public GameObject getBloodEffect(float distance, Vector3 point, bool isHeadShot)
	{
		GameObject effect = isHeadShot ? headShotBloodEffect : bloodEffect;
		return effect ? Instantiate(effect, point, Quaternion.identity) : null;
	}
}
