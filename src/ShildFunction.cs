using UnityEngine;

/// <summary>
/// A shield on the Shild layer. Hits spend the fixed pool first (AmyDonkey refills it), then the
/// rechargeable energy; an empty shield switches itself off.
/// </summary>
public class ShildFunction : MonoBehaviour
{
    public float m_Energy = 0;
    public float m_EnergyMax = 0;
    public float m_FixedEnargy = 0;

    /// <summary>
    /// Absorbs what the shield can of damage and returns the rest, which reaches the ship.
    /// </summary>
    public float OnDamage(float damage, Weapon.DamageType damageType)
    {
        float fromFixed = Mathf.Min(damage, m_FixedEnargy);
        m_FixedEnargy -= fromFixed;
        float fromEnergy = Mathf.Min(damage - fromFixed, m_Energy);
        m_Energy -= fromEnergy;
        if (m_FixedEnargy <= 0 && m_Energy <= 0)
        {
            gameObject.SetActive(false);
        }
        return damage - fromFixed - fromEnergy;
    }
}
