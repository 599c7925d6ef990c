using UnityEngine;

/// <summary>
/// Something the player's bullets and explosions can hit.
/// </summary>
public abstract class HitController : MonoBehaviour
{
	public abstract void HitByBullet(RaycastHit hit, float damage, Ray ray);
	public abstract void HitByExplosion(float damage);
}
