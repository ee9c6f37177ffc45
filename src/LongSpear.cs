/*
 * Defines a middle-sized kinetic weapon that stores the owning ship and the slot, fires through
 * the base path and marks the spawned projectile as piercing when it is a Bullet.
 */
using UnityEngine;

class LongSpear : Weapon
{
    public LongSpear()
    {
        m_Price = 458;
        m_Type = ItemsType.WEAPON_MIDDLE_KINETICS_LONG_SPEAR;
        m_DamageType = Weapon.DamageType.TYPE_KINETIC;
        m_Speciality = Weapon.Speciality.MAIN;
        ResearchInfluence = InfluenceMG.INFLUENCE_EARTH;
        m_Level = Level.LEVEL_MIDDLE;
        ShutRange = 8f;
        ShutVelocity = 3.5f;
        BulletFlyVelocity = 9.8f;
        Damage = 180;
        TurnSpeed = 60;    //度/秒
        m_DropRate = 0.1f;
        m_ExplotionScale = 0.5f;
        Name = "长矛";
        Perview = "Textures/Weapon/WeaponMiddle/LongSpear";
        WeaponResource = "Perfabs/Weapon/Middle/LongSpear";
        BulletResource = "Perfabs/Bullet/ShortSpear";
        m_FireAudioResouce = "Perfabs/Audio/Pang";
        Description = "长矛是中型型武器中口径最大的动能武器，强力的穿透力就连护盾也没办法挡住。射程相对于同系列的短矛要长一些，但仍然是一块短板，虽然能够穿透护盾，但是对舰体的伤害太小。";
    }
    public override FlyItem Fire(GameObject ship, WeaponSlot slot, Vector3 position, Vector3 direction)
    {
        // A null ship leaves m_Ship holding its earlier value instead of clearing it.
        if (ship)
        {
            m_Ship = ship.GetComponent<Ship>();
        }
        Slot = slot;

        // base.Fire may return null or a non-Bullet; piercing is set only on a live Bullet.
        FlyItem flyItem = base.Fire(ship, slot, position, direction);
        Bullet bullet = flyItem as Bullet;
        if (bullet)
        {
            // This flag is the only change to the projectile after base.Fire returns.
            bullet.m_Pierce = true;
        }
        return flyItem;
    }
}
