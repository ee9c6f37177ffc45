/*
 * Defines a small kinetic weapon that stores the owning ship and the slot, fires through the base
 * path and marks the spawned projectile as piercing when it is a Bullet.
 */
using UnityEngine;

class ShortSpear : Weapon
{
    public ShortSpear()
    {
        m_Price = 180;
        m_Type = ItemsType.WEAPON_SMALL_KINETICS_SHORT_SPEAR;
        m_DamageType = Weapon.DamageType.TYPE_KINETIC;
        m_Speciality = Weapon.Speciality.MAIN;
        ResearchInfluence = InfluenceMG.INFLUENCE_EARTH;
        ShutRange = 5f;
        ShutVelocity = 4.2f;
        BulletFlyVelocity = 8.8f;
        Damage = 110;
        TurnSpeed = 80;    //度/秒
        m_DropRate = 0.2f;
        m_ExplotionScale = 0.3f;
        Name = "短矛";
        Perview = "Textures/Weapon/WeaponSmall/ShortSpear";
        WeaponResource = "Perfabs/Weapon/Small/ShortSpear";
        BulletResource = "Perfabs/Bullet/ShortSpear";
        m_FireAudioResouce = "Perfabs/Audio/Pang";
        Description = "短矛是小型武器中口径最大的动能武器，强力的穿透力就连护盾也没办法挡住。较短的射程和较长的冷却时间是该武器的短板，虽然能够穿透护盾，但是对舰体的伤害太小。";
    }
    public override FlyItem Fire(GameObject ship, WeaponSlot slot, Vector3 position, Vector3 direction)
    {
        // A null ship keeps the earlier m_Ship instead of clearing it.
        if (ship)
        {
            m_Ship = ship.GetComponent<Ship>();
        }
        Slot = slot;

        // base.Fire may return null or another FlyItem type; the cast filters those out.
        FlyItem flyItem = base.Fire(ship, slot, position, direction);
        Bullet bullet = flyItem as Bullet;
        if (bullet)
        {
            // Piercing is set after spawning, so only the returned projectile is affected.
            bullet.m_Pierce = true;
        }
        return flyItem;
    }
}
