/*
 * Sets up a middle-level explosive missile from the fire star influence with 600 damage and 40 HP.
 * It overrides no methods, so firing goes straight through Missile.Fire without setting m_Trace.
 */
using UnityEngine;

public class MissileStandardJ4 : Missile
{
    public MissileStandardJ4()
    {
        m_Price = 800;
        m_Type = ItemsType.WEAPON_MIDDLE_MISSILE_STANDARDJ4;
        m_Speciality = Weapon.Speciality.RUIN;
        ResearchInfluence = InfluenceMG.INFLUENCE_FIRE_STAR;
        m_DamageType = DamageType.TYPE_EXPLOSION;
        m_Level = Weapon.Level.LEVEL_MIDDLE;
        ShutRange = 15f;
        m_TrunVelocity = 60f;
        ShutVelocity = 15.4f;
        BulletFlyVelocity = 4f;
        Damage = 600f;
        m_Hp = 40f;
        m_DropRate = 0.04f;
        // This raises acceleration from the Missile default of 1.0 to 6.
        m_Acceleration = 6f;
        Name = "标准-J4";
        Perview = "Textures/Weapon/WeaponMiddle/MissileStandardJ4";

        WeaponResource = "Perfabs/Weapon/Middle/MissileStandardJ4";
        BulletResource = "Perfabs/Bullet/StandardJ4";
        m_FireAudioResouce = "Perfabs/Audio/PuHu";
        Description = "标准-J4是火星空间站常用的集束弹，本身威力巨大，不制导，但是可以在中途分裂成数颗标准-S1号导弹，防不胜防。";
    }
}
