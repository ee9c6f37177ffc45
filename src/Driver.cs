using UnityEngine;

/// <summary>
/// The computer pilot beside a Ship. It chases the nearest hostile ship in DetectRange, fights it
/// in weapon range, retreats for a while when badly hurt, and otherwise flies where its
/// Headquarters (the parent) sends it.
/// </summary>
public class Driver : MonoBehaviour
{
    public enum DriveLevel
    {
        LEVEL_AP = 0,
        LEVEL_A = 1,
        LEVEL_B = 2,
        LEVEL_C = 3,
        LEVEL_D = 4,
        LEVEL_NULL
    }

    public enum LicenseEvaluate
    {
        NOT_PASS = 0,
        PASS = 1,
        NIU_BI = 2
    }

    public enum State
    {
        STATE_IDLE,
        STATE_MOVE,
        STATE_CHASE,
        STATE_FIGHT,
        STATE_RETREAT
    }

    public State m_CurrentState = State.STATE_IDLE;
    public GameObject Target;
    public bool m_IsManual = false;
    // Retreats below this share of structure points; each retreat halves it, so a ship returns
    // to the fight and at last fights to the end.
    public float m_RetreatRate = 0.3f;
    public float m_RetreatTimeMax = 5f;

    Ship m_Ship;
    GameObject m_AimTarget;
    GameObject m_SupportAsked;
    float m_RetreatTimeCount;

    void Awake()
    {
        m_Ship = GetComponent<Ship>();
    }

    // Ships fielded straight from a prefab get their preloaded weapons; the player's own keep their fitting.
    void Start()
    {
        if (m_Ship && !m_IsManual && !Player.Instance.m_Ships.Contains(m_Ship))
        {
            foreach (WeaponSlot slot in m_Ship.m_WeaponSlots)
            {
                slot.hasFixedWeapon();
            }
        }
    }

    void Update()
    {
        // The server runs the pilot. A human flies and fires; the turrets still turn to the nearest hostile ship in sight.
        if (!m_Ship || (UtilsGame.IsOnline() && !UtilsGame.IsServer(gameObject)))
        {
            return;
        }
        if (m_IsManual)
        {
            Ship nearest = FindHostile();
            Aim(nearest ? nearest.gameObject : null, false);
            return;
        }
        Headquarters hq = transform.parent ? transform.parent.GetComponent<Headquarters>() : null;
        Ship enemy = Target ? Target.GetComponent<Ship>() : null;

        if (m_CurrentState >= State.STATE_CHASE && !IsHostile(enemy))
        {
            Target = null;
            enemy = null;
            m_CurrentState = State.STATE_IDLE;
        }
        if (m_CurrentState <= State.STATE_MOVE)
        {
            // A target given by Headquarters (FoundTarget, SupportMe) or a hostile ship in sight.
            if (!IsHostile(enemy))
            {
                enemy = FindHostile();
                if (enemy)
                {
                    Target = enemy.gameObject;
                    if (hq)
                    {
                        hq.FoundTarget(Target);
                    }
                }
            }
            m_CurrentState = enemy ? State.STATE_CHASE : (Target ? State.STATE_MOVE : State.STATE_IDLE);
        }
        Aim(enemy ? Target : null, true);

        switch (m_CurrentState)
        {
            case State.STATE_MOVE:
                Vector3 toTarget = Target.transform.position - transform.position;
                TurnTo(m_Ship, toTarget);
                if (toTarget.magnitude > 2.0f)
                {
                    m_Ship.moveForward();
                }
                break;
            case State.STATE_CHASE:
            case State.STATE_FIGHT:
                Vector3 toEnemy = Target.transform.position - transform.position;
                float dis = toEnemy.magnitude;
                float range = FightRange();
                if (m_Ship.m_ShipStruct.StructurePoint < m_Ship.m_ShipStruct.StructurePointMax * m_RetreatRate)
                {
                    m_CurrentState = State.STATE_RETREAT;
                    m_RetreatTimeCount = 0;
                    if (hq)
                    {
                        hq.SupportMe(Target, gameObject, enemy.FightingCapacity);
                    }
                    break;
                }
                m_CurrentState = dis > range ? State.STATE_CHASE : State.STATE_FIGHT;
                TurnTo(m_Ship, toEnemy);
                if (m_CurrentState == State.STATE_CHASE)
                {
                    m_Ship.moveForward();
                    m_Ship.OnChase();
                    break;
                }
                // Outgunned by the sum of the fleet's ships on this target: ask for the rest once.
                if (hq && m_SupportAsked != Target)
                {
                    m_SupportAsked = Target;
                    float need = enemy.FightingCapacity;
                    foreach (GameObject obj in hq.GetShipsOfArmTarget(Target))
                    {
                        need -= obj.GetComponent<Ship>() ? obj.GetComponent<Ship>().FightingCapacity : 0;
                    }
                    if (need > 0)
                    {
                        hq.SupportMe(Target, gameObject, need);
                    }
                }
                if (dis > range * 0.6f)
                {
                    m_Ship.moveForward();
                }
                else if (dis < range * 0.3f)
                {
                    m_Ship.moveBack();
                }
                m_Ship.OnFight();
                break;
            case State.STATE_RETREAT:
                Vector3 away = transform.position - Target.transform.position;
                TurnTo(m_Ship, away);
                m_Ship.moveForward();
                m_Ship.OnRetreat();
                m_RetreatTimeCount += Time.deltaTime;
                if (m_RetreatTimeCount > m_RetreatTimeMax)
                {
                    m_RetreatRate *= 0.5f;
                    m_CurrentState = State.STATE_CHASE;
                }
                break;
            default:
                break;
        }
    }

    bool IsHostile(Ship other)
    {
        return other && other.gameObject.activeInHierarchy && other.m_ShipStruct.StructurePoint > 0 && InfluenceMG.get().isHostile(m_Ship.m_ShipStruct.Influence, other.m_ShipStruct.Influence);
    }

    Ship FindHostile()
    {
        Ship nearest = null;
        float minDis = m_Ship.m_ShipStruct.DetectRange;
        for (int i = 0; i < ShipManager.Instance.NumShips; i++)
        {
            Ship other = ShipManager.Instance.GetShip(i);
            float dis = (other.transform.position - transform.position).magnitude;
            if (dis < minDis && IsHostile(other))
            {
                minDis = dis;
                nearest = other;
            }
        }
        return nearest;
    }

    float FightRange()
    {
        float range = 0;
        foreach (WeaponSlot slot in m_Ship.m_WeaponSlots)
        {
            if (slot.m_Weapon != null)
            {
                range = Mathf.Max(range, slot.m_Weapon.ShutRange);
            }
        }
        return range;
    }

    // The slots turn to the target and, with autoFire, fire by themselves once it is in range and in their sights.
    void Aim(GameObject target, bool autoFire)
    {
        if (m_AimTarget == target)
        {
            return;
        }
        m_AimTarget = target;
        foreach (WeaponSlot slot in m_Ship.m_WeaponSlots)
        {
            slot.Target = target;
            slot.m_IsAutoFire = autoFire && target != null;
        }
    }

    /// <summary>
    /// Turns the ship's nose (transform.up) toward direction, slower as it gets close.
    /// </summary>
    public static void TurnTo(Ship ship, Vector3 direction)
    {
        float angle = Vector3.Angle(ship.transform.up, direction);
        if (angle < 2.0f)
        {
            return;
        }
        float scale = Mathf.Clamp01(angle / 45.0f);
        if (Vector3.Cross(ship.transform.up, direction).z > 0)
        {
            ship.rotateLeft(scale);
        }
        else
        {
            ship.rotateRight(scale);
        }
    }
}
