using UnityEngine;

/// <summary>
/// What a hit hands to DamageManagerCSharp.ApplyDamage: the damage and who dealt it.
/// </summary>
public struct DamagePackage
{
    public float Damage;
    public GameObject Owner;
}
