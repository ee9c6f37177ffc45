/*
 * Ship whose skill, once the base skill succeeds, adds 60% of maximum electric to the current
 * electric and plays a particle effect.
 */
using UnityEngine;
using Mirror;

public class VegetableBird : Ship
{
    public ParticleSystem m_SkillEffct;

    public override bool LaunchSkill()
    {
        if(false == base.LaunchSkill())
        { return false; }

        m_ShipStruct.Electric += m_ShipStruct.m_ElectricMax * 0.6f;

        m_SkillEffct.Play();

        return true;
    }

    void MirrorProcessed()
    {
    }
}
