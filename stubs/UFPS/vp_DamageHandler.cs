// Stand-in for the UFPS first-person kit: the health of what can be damaged.
using UnityEngine;

public class vp_DamageHandler : MonoBehaviour
{
    public float maxHealth = 10f;
    public float health = 10f;

    public void Damage(vp_DamageInfo damageInfo)
    {
        health -= damageInfo.Damage;
    }
}
