/*
 * Base for carrier aircraft. Craft leave only through FireRequst: Fire returns null and
 * FireOnlyEffect does nothing. m_LoadingCount counts craft ready on board and m_UAVSortileList
 * holds launched ones. update adds one ready craft when the slot reports ready and the total is
 * below m_LoadingCapacity. Recycle returns a craft to the ready count with a 75% electric refund,
 * while RemoveUAV only drops it from the list. ArmShip, SetUAVState and SetSelfDestruct push a
 * target, state or flag to every launched craft.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

class UAV : Weapon
{
    public enum UAVType
    {
        TYPE_FIGHT,
        TYPE_BOMB
    }
    public float m_TrunVelocity = 90;
    public float m_UAVHP = 100;
    public int m_LoadingCapacity = 2;
    public int m_LoadingCount = 2;
    public int m_AmmoCapacity = 1;
    public float m_BornSpend = 300;
    public UAVType m_UAVType;
    public Ship m_Target;
    List<UAVFunction> m_UAVSortileList = new List<UAVFunction>();
    float m_OutTimeMax = 1.5f;
    /// <summary>
    /// This starts equal to the maximum, so the first FireRequst is not held back by the launch
    /// cooldown.
    /// </summary>
    float m_OutTime = 1.5f;

    public int CurrentNumberOfUAV
    {
        get
        {
            // Launched craft plus those ready on board; update compares this total against
            // m_LoadingCapacity.
            return m_UAVSortileList.Count + m_LoadingCount;
        }
    }

    public UAV()
    {
        m_IsCanShot = false;
    }

    public override FlyItem FireRequst(GameObject ship, WeaponSlot slot, Vector3 position, Vector3 direction)
    {
        if(ship)
        {
            m_Ship = ship.GetComponent<Ship>();
        }
        Slot = slot;
        // The checks run in order: a craft is ready, at least 1.5 s has passed since the last
        // launch, the ship exists, and it has enough electric. Any failure returns null with
        // nothing spent.
        if (m_LoadingCount <= 0)
        {
            return null;
        }
        if (m_OutTime < m_OutTimeMax)
        {
            return null;
        }
        if (!m_Ship || m_Ship.m_ShipStruct.Electric < m_BornSpend)
        {
            return null;
        }
        // Cost and cooldown are applied before the online check, so they also apply on clients
        // that spawn nothing.
        m_Ship.m_ShipStruct.Electric -= m_BornSpend;
        m_OutTime = 0f;

        // On an online client that is not the Mirror server, only the fire sound plays. No craft
        // is spawned and m_LoadingCount stays unchanged.
        if(UtilsGame.IsOnline()&&!Mirror.NetworkServer.active)
        {
            PlayFireSound(ship.GetComponent<Ship>(),position);
            return null;
        }

        FlyItem f = base.Fire(ship, slot, position, direction);
        UAVFunction uav = f as UAVFunction;
        if (uav)
        {
            uav.m_HP = m_UAVHP;
            uav.m_AmmoCapacity = m_AmmoCapacity;
            if (m_Target)
            {
                uav.Target = m_Target.gameObject;
            }
        }
        // One ready craft moves into the launched list, so the total count stays the same.
        m_LoadingCount -= 1;
        m_UAVSortileList.Add(uav);
        return f;
    }

    public override void FireOnlyEffect(GameObject ship, WeaponSlot slot, Vector3 position, Vector3 direction)
    {

        return;
    }

    public void ArmShip(Ship ship)
    {
        if(ship==null)
        {
            return;
        }
        m_Target = ship;
        foreach (UAVFunction uav in m_UAVSortileList)
        {
            uav.Target = ship.gameObject;
        }
    }

    public override FlyItem Fire(GameObject ship, WeaponSlot slot, Vector3 position, Vector3 direction)
    {
        return null;
    }

    public override int update()
    {
        // Reload example: with capacity 2, one craft launched and none ready, 0 + 1 < 2 holds. One
        // craft becomes ready, and the slot's ready flag and cooling are reset.
        if(Slot && Slot.m_FireReady && m_LoadingCount + m_UAVSortileList.Count < m_LoadingCapacity && m_Ship)
        {
            m_LoadingCount += 1;
            Slot.m_FireReady = false;
            Slot.ShutCooling = 0;
        }
        // The cooldown timer grows every frame and is reset to 0 only by a successful launch.
        m_OutTime += Time.deltaTime;
        return base.update();
    }

    public void SetUAVState(UAVFunction.State state)
    {
        foreach (UAVFunction uav in m_UAVSortileList)
        {
            uav.m_State = state;
        }
    }

    public void SetSelfDestruct(bool value)
    {
        foreach (UAVFunction uav in m_UAVSortileList)
        {
            uav.SelfDestruct = value;
        }
    }

    public void Recycle(UAVFunction uav)
    {
        RemoveUAV(uav);
        m_LoadingCount += 1;
        if(m_Ship)
        {
            // For Jeremy's 400 launch cost, 300 is returned here.
            m_Ship.m_ShipStruct.Electric += m_BornSpend * 0.75f;
        }
    }

    public void RemoveUAV(UAVFunction uav)
    {
        // Unlike Recycle, this neither adds a ready craft nor refunds electric.
        m_UAVSortileList.Remove(uav);
    }
}
