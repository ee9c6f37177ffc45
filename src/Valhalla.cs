/*
 * A mother ship whose skill plays a sound and puts every UAV in its weapon slots into
 * self-destruct mode; other weapons are left alone.
 */
using UnityEngine;

internal class Valhalla : MotherShip
{
    public AudioSource m_RageAudio;

    public override bool LaunchSkill()
    {
        if (base.LaunchSkill() == false)
        {
            return false;
        }

        m_RageAudio.Play();
        for (int i = 0; i < m_WeaponSlots.Count; i++)
        {
            // The "as" cast gives null for weapons that are not UAVs, and those are skipped.
            UAV uav = m_WeaponSlots[i].GetComponent<WeaponSlot>().m_Weapon as UAV;
            if (uav != null)
                uav.SetSelfDestruct(true);
        }
        return true;
    }

}
