/*
 * Base weapon whose range and shot cost depend on the ship's m_ElectricPower compared with
 * m_Power. Range scales by that ratio capped at 1. Each shot costs the lower of m_ElectricPower
 * and 0.3 times m_Power. For example, with m_Power 120 and m_ElectricPower 60, range is half of
 * m_ShutRange and a shot costs 36.
 */
using System;
using System.Linq;
using UnityEngine;

public class Railgun : Weapon
{
    protected float m_Power = 120f;
    public Railgun()
    {
        m_ShutRange = 15f;
        Description = "射程远，威力大，穿透强，就是费电. 射程、伤害和消耗的电力都与舰船的最大电力输出功率呈正比";
    }
    public override float ShutRange
    {
        get
        {
            if (m_Ship)
            {
                // Without a ship the full range times the multiplier is used.
                return Mathf.Clamp(m_Ship.m_ShipStruct.m_ElectricPower / m_Power, 0f, 1f) * m_ShutRange * m_ShotRangeMultiply;
            }
            return m_ShutRange * m_ShotRangeMultiply;
        }
    }
    public override FlyItem Fire(GameObject ship, WeaponSlot slot, Vector3 position, Vector3 direction)
    {
        Slot = slot;
        if (ship)
        {
            m_Ship = ship.GetComponent<Ship>();
        }
        if (!m_Ship)
        {
            return null;
        }
        float shotCost = System.Math.Min(m_Ship.m_ShipStruct.m_ElectricPower, m_Power * 0.3f);
        // The check is strict, so electricity exactly equal to the cost does not fire.
        if (m_Ship.m_ShipStruct.Electric > shotCost)
        {
            m_Ship.m_ShipStruct.Electric -= shotCost;
        }
        else
        {
            return null;
        }
        return base.Fire(ship, slot, position, direction);
    }
}
