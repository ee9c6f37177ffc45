using UnityEngine;

/// <summary>
/// A weapon item. Its slot calls Init when mounted, update once a frame and FireRequst to shoot; the
/// mounted ship's multipliers scale range, interval, damage, turn speed and projectile speed.
/// </summary>
public class Weapon : Item
{
    public enum Level
    {
        LEVEL_SMALL,
        LEVEL_MIDDLE,
        LEVEL_BIG
    }
    public enum Speciality
    {
        MAIN,//主武器
        RUIN,//毁伤
        POINT_DEFENSE//点防御，拦截飞行物
    }
    public enum DamageType
    {
        TYPE_KINETIC,//动能
        TYPE_EXPLOSION,//爆炸
        TYPE_ENERGY//能量
    }

    public Level m_Level = Level.LEVEL_SMALL;
    public DamageType m_DamageType = DamageType.TYPE_KINETIC;
    public Speciality m_Speciality = Speciality.MAIN;
    public string ResearchInfluence = InfluenceMG.INFLUENCE_OTHER;
    public string WeaponResource = "none";
    public string BulletResource = "Perfabs/Bullet/LiveBullet";
    public string m_FireAudioResouce = "Perfabs/Audio/Pong";
    public float m_ExplotionScale = 1f;
    public float BulletFlyVelocity = 10f;
    protected float m_ShutRange = 5f;
    protected float m_ShutVelocity = 1f;
    protected float m_Damage = 10f;
    protected float m_TurnSpeed = 90f;
    // Spread in degrees: each shot widens it by the increment up to the max, it narrows again by
    // the decrement a second, and a shot never spreads less than the base.
    public float m_ShotErrorValue;
    public float m_ShotErrorValueBase = 2f;
    public float m_ShotErrorValueMax = 10f;
    public float m_ShotErrorValueIncrement = 2f;
    public float m_ShotErrorValueDecrement = 5f;
    // False for weapons that do not fire on the slot's cooldown (drones launch when loaded).
    public bool m_IsCanShot = true;
    public Ship m_Ship;
    public WeaponSlot Slot;
    public Ship ArmShip;

    protected float m_ShotRangeMultiply { get { return m_Ship ? m_Ship.ShotRangeMultiply : 1f; } }

    public virtual float ShutRange
    {
        get { return m_ShutRange * m_ShotRangeMultiply; }
        set { m_ShutRange = value; }
    }
    /// <summary>Seconds between shots.</summary>
    public float ShutVelocity
    {
        get { return m_Ship ? m_ShutVelocity * m_Ship.ShotVelocityMultiply : m_ShutVelocity; }
        set { m_ShutVelocity = value; }
    }
    public float Damage
    {
        get { return m_Ship ? m_Damage * m_Ship.DamageMultiply : m_Damage; }
        set { m_Damage = value; }
    }
    /// <summary>Turret turn speed in degrees a second.</summary>
    public float TurnSpeed
    {
        get { return m_Ship ? m_TurnSpeed * m_Ship.m_WeaponAngleMultiply : m_TurnSpeed; }
        set { m_TurnSpeed = value; }
    }

    public virtual void Init(Ship ship, WeaponSlot slot)
    {
        m_Ship = ship;
        Slot = slot;
    }

    public virtual FlyItem FireRequst(GameObject ship, WeaponSlot slot, Vector3 position, Vector3 direction)
    {
        return Fire(ship, slot, position, direction);
    }

    /// <summary>
    /// Spawns one projectile from BulletResource at position, turned off direction by the spread.
    /// </summary>
    public virtual FlyItem Fire(GameObject ship, WeaponSlot slot, Vector3 position, Vector3 direction)
    {
        Ship owner = ship ? ship.GetComponent<Ship>() : m_Ship;
        GameObject obj = BulletPool.get().Create(BulletResource);
        FlyItem item = obj ? obj.GetComponent<FlyItem>() : null;
        if (!item)
        {
            return null;
        }
        float error = Mathf.Max(m_ShotErrorValue, m_ShotErrorValueBase);
        m_ShotErrorValue = Mathf.Min(error + m_ShotErrorValueIncrement, m_ShotErrorValueMax);
        direction = Quaternion.AngleAxis(Random.Range(-error, error) * 0.5f, Vector3.forward) * direction;

        item.m_Slot = slot;
        item.InitParameter(position, direction, BulletFlyVelocity * (owner ? owner.ShotVelocityMutiple : 1f), ShutRange, Damage, GetType().Name, m_DamageType, owner, this);
        UtilsGame.SpawnInServer(obj);
        PlayFireSound(owner, position);
        return item;
    }

    /// <summary>
    /// What a remote client shows of a shot: the sound only.
    /// </summary>
    public virtual void FireOnlyEffect(GameObject ship, WeaponSlot slot, Vector3 position, Vector3 direction)
    {
        PlayFireSound(ship ? ship.GetComponent<Ship>() : m_Ship, position);
    }

    public virtual int update()
    {
        m_ShotErrorValue = Mathf.Max(m_ShotErrorValue - m_ShotErrorValueDecrement * Time.deltaTime, 0f);
        return 1;
    }

    public void PlayFireSound(Ship ship, Vector3 position)
    {
        // The player's own guns keep the higher priority when voices run short.
        SoundsPool.get().PlaySound(m_FireAudioResouce, position, ship && ship.m_ShipStruct.Influence == InfluenceMG.INFLUENCE_PLAYER ? 64 : 128);
    }
}
