using UnityEngine;

/// <summary>
/// Small shield, the feature of a small feature slot: a ShildFunction of m_Scale around the slot
/// that recharges from the ship's electric. Once broken it stays down for m_ResetCoolingMax.
/// </summary>
[System.Serializable]
public class Shild : Feature
{
    public float m_EnergyMax = 1000;
    public float m_Scale = 4;
    // Energy a second drawn from the ship while the shield is below its maximum.
    public float m_ChargeSpeed = 50;
    private ShildFunction m_Function;

    public Shild()
    {
        m_Type = ItemsType.FEATURE_SMALL_SHILD;
        EmiterResource = "Perfabs/Feature/Shild";
    }

    public override void load(FeatureSlot slot)
    {
        m_Function = slot.EmiterObject.GetComponent<ShildFunction>();
        m_Function.transform.localScale = new Vector3(m_Scale, m_Scale, 1);
        m_Function.m_EnergyMax = m_EnergyMax;
        m_Function.m_Energy = m_EnergyMax;
    }

    public override void unload(FeatureSlot slot)
    {
        if (slot.EmiterObject)
        {
            Object.Destroy(slot.EmiterObject);
        }
        m_Function = null;
    }

    public override int update()
    {
        if (!m_Function)
        {
            return 1;
        }
        Ship ship = m_Slot ? m_Slot.m_Ship : null;
        if (ship)
        {
            float charge = Mathf.Min(m_EnergyMax - m_Function.m_Energy, m_ChargeSpeed * Time.deltaTime, ship.m_ShipStruct.Electric);
            ship.m_ShipStruct.Electric -= charge;
            m_Function.m_Energy += charge;
        }
        if (!m_Function.gameObject.activeSelf)
        {
            m_ResetCooling += Time.deltaTime;
            if (m_ResetCooling >= m_ResetCoolingMax && m_Function.m_Energy > 0)
            {
                m_ResetCooling = 0;
                m_Function.gameObject.SetActive(true);
            }
        }
        return 1;
    }
}
