using UnityEngine;

/// <summary>
/// A missile: hit points (m_HP) that fire can shoot away, a launch from standstill up to its speed
/// at the Missile's acceleration, and with m_Trace a turn toward m_Target (or the nearest hostile
/// ship) at the Missile's turn rate. m_IsUpdate gates the flight.
/// </summary>
public class MissileFunction : FlyItem
{
    public float m_HP = 10f;
    public GameObject m_Target;
    public bool m_Trace;
    public bool m_IsUpdate = true;

    public override void InitParameter(
        Vector3 position,
        Vector3 direction,
        float flyVelocity,
        float range,
        float damge,
        string weaponClassName,
        Weapon.DamageType dameageType,
        Ship ship,
        Weapon weapon)
    {
        base.InitParameter(position, direction, flyVelocity, range, damge, weaponClassName, dameageType, ship, weapon);
        if (weapon is Missile)
        {
            NetworkCurFlyVelocity = 0f;
        }
    }

    public override void Update()
    {
        base.Update();
        if (!m_IsUpdate || Death || UtilsGame.IsOnline() && !UtilsGame.IsServer(gameObject))
        {
            return;
        }
        Missile missile = m_Weapon as Missile;
        if (missile != null)
        {
            NetworkCurFlyVelocity = Mathf.Min(CurFlyVelocity + missile.m_Acceleration * Time.deltaTime, FlyVelocity);
            if (m_Trace)
            {
                if (!m_Target || !m_Target.activeInHierarchy)
                {
                    m_Target = FindTarget();
                }
                if (m_Target)
                {
                    Vector3 targetVector = m_Target.transform.position - transform.position;
                    targetVector.z = 0;
                    float step = Mathf.Min(missile.m_TrunVelocity * Time.deltaTime, Vector3.Angle(FlyDirection, targetVector));
                    // Positive z of the cross product: the target lies counter-clockwise.
                    NetworkFlyDirection = Quaternion.AngleAxis(Vector3.Cross(FlyDirection, targetVector).z >= 0 ? step : -step, Vector3.forward) * FlyDirection;
                }
            }
        }
        Fly();
        if (Life <= 0)
        {
            OnRangeMax();
        }
    }

    GameObject FindTarget()
    {
        GameObject target = null;
        float minDis = float.MaxValue;
        for (int index = 0; index < ShipManager.Instance.NumShips; ++index)
        {
            Ship ship = ShipManager.Instance.GetShip(index);
            float dis = (ship.transform.position - transform.position).magnitude;
            if (ship.gameObject.activeInHierarchy && dis < minDis && InfluenceMG.get().isHostile(m_Influence, ship.m_ShipStruct.Influence))
            {
                minDis = dis;
                target = ship.gameObject;
            }
        }
        return target;
    }
}
