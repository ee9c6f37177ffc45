/*
 * Shild subclass that sets m_EnergyMax to 1400 and m_Scale to 5.5.
 */
using UnityEngine;
[System.Serializable]
public class ShildMiddle : Shild
{
    public ShildMiddle()
    {
        m_EnergyMax = 1400;
        m_Scale = 5.5f;
    }
}
