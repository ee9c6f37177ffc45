/*
 * Defines a large kinetic weapon that fires through the base Fire path and then marks the spawned
 * projectile as piercing when it is a Bullet.
 */
using UnityEngine;

class HugeSpear : Weapon
{
    public HugeSpear()
    {
        m_Price = 5000;
        m_Type = ItemsType.WEAPON_BIG_KINETICS_HUGE_SPEAR;
        m_DamageType = Weapon.DamageType.TYPE_KINETIC;
        m_Speciality = Weapon.Speciality.MAIN;
        ResearchInfluence = InfluenceMG.INFLUENCE_EARTH;
        m_Level = Level.LEVEL_BIG;
        ShutRange = 12f;
        ShutVelocity = 4f;
        BulletFlyVelocity = 9.8f;
        Damage = 380;
        TurnSpeed = 50;    //度/秒
        m_DropRate = 0.02f;
        Name = "巨矛";
        Perview = "Textures/Weapon/WeaponBig/HugeSpear";
        WeaponResource = "Perfabs/Weapon/Big/HugeSpear";
        BulletResource = "Perfabs/Bullet/ShortSpear";
        m_FireAudioResouce = "Perfabs/Audio/Pang";
        Description = "贯穿武器的顶尖作品";
    }
    public override FlyItem Fire(GameObject ship, WeaponSlot slot, Vector3 position, Vector3 direction)
    {
        Slot = slot;
        FlyItem flyItem = base.Fire(ship, slot, position, direction);
        // The as cast yields null when Fire returned null or a non-Bullet, and the Unity bool test
        // also rejects destroyed objects; only then is piercing skipped.
        Bullet bullet = flyItem as Bullet;
        if (bullet)
        {
            bullet.m_Pierce = true;
        }
        return flyItem;
    }
}
