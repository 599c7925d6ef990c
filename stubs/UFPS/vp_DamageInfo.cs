// Stand-in for the UFPS first-person kit: one hit's damage, source and kind.
using UnityEngine;

public class vp_DamageInfo
{
    public enum DamageType { Bullet }

    public float Damage;
    public Transform Source;
    public DamageType Type;

    public vp_DamageInfo(float damage, Transform source, DamageType type)
    {
        Damage = damage;
        Source = source;
        Type = type;
    }
}
