/*
 * A ship whose Update replaces the base one and, when m_AutoFire is set, fires each weapon slot
 * that reports ready. Start copies the inspector multiplier into ShotVelocityMultiply.
 */
using UnityEngine;

public class OutPost : Ship
{
    public float m_ShotCoolingMutiple =1;

    public bool m_AutoFire = false;

    protected void Start()
    {
        base.Start();
        ShotVelocityMultiply = m_ShotCoolingMutiple;
    }

    /// <summary>
    /// base.Update is not called, so auto-fire is the only per-frame behaviour.
    /// </summary>
    protected override void Update()
    {
        if (m_AutoFire)
        {
            foreach (WeaponSlot slot in m_WeaponSlots)
            {
                if (slot.m_FireReady)
                    slot.fire();
            }
        }
    }
}
