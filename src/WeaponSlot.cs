using UnityEngine;

/// <summary>
/// Holds one weapon: cools it down, turns it toward Target within m_Angle of the slot's facing and
/// fires it. Point-defence weapons pick hostile projectiles in range by themselves.
/// </summary>
public class WeaponSlot : Slot
{
    public Weapon m_Weapon;
    public Weapon.Level m_Level = Weapon.Level.LEVEL_SMALL;
    public int WeaponGroup = 1;
    public bool m_FireLicense = true;
    public bool m_IsAutoFire = false;
    // ItemFactory name of the weapon that equipPerloadWeapon mounts.
    public string m_PerloadWeapon = "";
    public float m_Angle = 180;
    public float ShutCooling = 0;
    public bool m_FireReady = false;
    private GameObject m_Target;
    // Aiming at a ship also arms the weapon with it: homing salvos and drones go for that ship.
    public GameObject Target
    {
        get { return m_Target; }
        set
        {
            m_Target = value;
            if (m_Weapon != null)
            {
                m_Weapon.ArmShip = UtilsGame.FindShip(value);
                (m_Weapon as UAV)?.ArmShip(m_Weapon.ArmShip);
            }
        }
    }
    public Callback OnFireCallback;
    // Current aim, in degrees from the slot's up.
    private float m_WeaponAngle = 0;

    public Vector3 CurrentWeaponDirection
    {
        get { return Quaternion.AngleAxis(m_WeaponAngle, Vector3.forward) * transform.up; }
    }

    /// <summary>
    /// Mounts weapon (null leaves the slot empty); updateStruct writes the slots into the ship's struct.
    /// </summary>
    public void switchWeapon(Weapon weapon, bool updateStruct = false)
    {
        if (EmiterObject)
        {
            Destroy(EmiterObject);
            EmiterObject = null;
        }
        m_Weapon = weapon;
        ShutCooling = 0;
        m_FireReady = true;
        if (weapon != null)
        {
            EmiterObject = Instantiate(Resources.Load<GameObject>(weapon.WeaponResource));
            EmiterObject.transform.SetParent(transform, false);
            weapon.Init(m_Ship, this);
        }
        if (updateStruct && m_Ship)
        {
            m_Ship.UpdateStruct();
        }
    }

    public void equipPerloadWeapon()
    {
        if (!string.IsNullOrEmpty(m_PerloadWeapon))
        {
            switchWeapon(ItemFactory.Instance.createItem(m_PerloadWeapon) as Weapon);
        }
    }

    /// <summary>
    /// Mounts the preloaded weapon when the slot is empty; true when the slot then has a weapon.
    /// </summary>
    public bool hasFixedWeapon()
    {
        if (m_Weapon == null)
        {
            equipPerloadWeapon();
        }
        return m_Weapon != null;
    }

    public void fire()
    {
        if (m_Weapon == null || !m_Ship || !m_FireLicense || !m_Ship.m_FireLicense)
        {
            return;
        }
        // Weapons that can't shoot (drone bays) decide themselves when a request launches.
        if (m_Weapon.m_IsCanShot)
        {
            if (!m_FireReady)
            {
                return;
            }
            m_FireReady = false;
            ShutCooling = 0;
        }
        m_Weapon.FireRequst(m_Ship.gameObject, this, transform.position, CurrentWeaponDirection);
        if (OnFireCallback != null)
        {
            OnFireCallback();
        }
    }

    public void FireOnlyEffect()
    {
        if (m_Weapon != null && m_Ship)
        {
            m_Weapon.FireOnlyEffect(m_Ship.gameObject, this, transform.position, CurrentWeaponDirection);
        }
    }

    protected override void Update()
    {
        base.Update();
        if (m_Weapon == null)
        {
            return;
        }
        if (!m_FireReady)
        {
            ShutCooling += Time.deltaTime;
            m_FireReady = ShutCooling >= m_Weapon.ShutVelocity;
        }

        GameObject target = Target;
        bool defend = false;
        if (m_Weapon.m_Speciality == Weapon.Speciality.POINT_DEFENSE && m_Ship)
        {
            float nearest = float.MaxValue;
            foreach (ArmTarget flyItem in FlyItemManager.Instance.checkFlyItemsInRange(transform.position, m_Weapon.ShutRange, m_Ship.m_ShipStruct.m_Influence))
            {
                if (flyItem.Distance < nearest)
                {
                    nearest = flyItem.Distance;
                    target = flyItem.Target;
                    defend = true;
                }
            }
        }

        float desired = 0;
        Vector3 toTarget = Vector3.zero;
        if (target)
        {
            toTarget = target.transform.position - transform.position;
            desired = Mathf.Clamp(Vector3.SignedAngle(transform.up, toTarget, Vector3.forward), -m_Angle, m_Angle);
        }
        m_WeaponAngle = Mathf.MoveTowards(m_WeaponAngle, desired, m_Weapon.TurnSpeed * Time.deltaTime);
        if (EmiterObject)
        {
            EmiterObject.transform.localRotation = Quaternion.AngleAxis(m_WeaponAngle, Vector3.forward);
        }
        // Automatic fire waits until the target is in range and the weapon points at it.
        if ((m_IsAutoFire || defend) && target && toTarget.magnitude <= m_Weapon.ShutRange && Vector3.Angle(CurrentWeaponDirection, toTarget) < 5)
        {
            fire();
        }
        m_Weapon.update();
    }
}
