/*
 * Shild subclass that sets m_EnergyMax to 1800 and m_Scale to 7.
 */
using System;
using UnityEngine;
[Serializable]
/// <summary>
/// 大型能力装备
/// </summary>
public class ShildBig : Shild
{
    public ShildBig()
    {
        m_EnergyMax = 1800;
        m_Scale = 7.0f;
    }
}
