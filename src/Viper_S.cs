/*
 * Sets up a small explosive missile from the fire star influence whose shots track. Fire runs
 * Missile.Fire once and sets m_Trace on the result when it is a MissileFunction. Its m_DropRate of
 * 0.2 is the highest among the weapons here.
 */
using UnityEngine;

public class Viper_S : Missile
{
    public Viper_S()
    {
        m_Price = 180;
        m_Type = ItemsType.WEAPON_SMALL_MISSILE_VIPER_S;
        m_Speciality = Weapon.Speciality.RUIN;
        ResearchInfluence = InfluenceMG.INFLUENCE_FIRE_STAR;
        m_DamageType = DamageType.TYPE_EXPLOSION;
        ShutRange = 15f;
        m_TrunVelocity = 40f;
        ShutVelocity = 14f; //2*(6-1)+15/3.6
        BulletFlyVelocity = 4f;
        Damage = 160f;
        m_DropRate = 0.2f;
        m_Hp = 13f;
        m_Acceleration = 10f;
        Name = "毒蛇-S";
        Perview = "Textures/Weapon/WeaponSmall/Viper-S";

        WeaponResource = "Perfabs/Weapon/Small/Viper-S";
        BulletResource = "Perfabs/Bullet/Viper-S";
        m_FireAudioResouce = "Perfabs/Audio/PuHu";
        Description = "标准-01的改良版，加上了热能制导系统，但各方面的数据相对标准-01来说会略逊一些，即使如此更多的新人驾驶员还是更愿意使用这款武器。";
    }

    public override FlyItem Fire(GameObject ship, WeaponSlot slot, Vector3 position, Vector3 direction)
    {
        Slot = slot;
        // Missile.Fire has already copied m_Hp (13) and the weapon's m_Target onto the projectile.
        FlyItem f = base.Fire(ship, slot, position, direction);
        MissileFunction m = f as MissileFunction;
        if (m)
        {
            // This is the only change to the standard Missile launch, and the same projectile is
            // returned.
            m.m_Trace = true;
        }
        return f;
    }
}
