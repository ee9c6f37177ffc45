/*
 * Sets up a big-level salvo launcher that works like Honeycomb_30 but with 9 rounds at 0.25 s
 * spacing. Fire stores the ship and slot, refills the magazine and returns null. update then fires
 * one missile per interval through Missile.Fire, so a full salvo takes about 9 × 0.25 = 2.25 s.
 * These missiles are not marked as tracing and get no extra target.
 */
using UnityEngine;

public class MissileStandard_10 : Missile
{
    int m_MagazineSizeMax = 9;

    GameObject m_MultiFireShip;
    int m_MagazineSize;
    float m_ContinueFireTimeCount = 0;
    float m_ShotVelocity = 0.25f;

    public MissileStandard_10()
    {
        m_Price = 2450;
        m_Type = ItemsType.WEAPON_BIG_MISSILE_STANDARD_10;
        m_Speciality = Weapon.Speciality.RUIN;
        ResearchInfluence = InfluenceMG.INFLUENCE_FIRE_STAR;
        m_DamageType = DamageType.TYPE_EXPLOSION;
        m_Level = Weapon.Level.LEVEL_BIG;
        ShutRange = 15f;
        m_TrunVelocity = 60f;
        ShutVelocity = 22.4f;
        BulletFlyVelocity = 5f;
        Damage = 280;
        m_Hp = 20;
        m_DropRate = 0.01f;
        m_Acceleration = 4f;
        Name = "标准-10";
        Perview = "Textures/Weapon/WeaponBig/Standard-10";

        WeaponResource = "Perfabs/Weapon/Big/Standard-10";
        BulletResource = "Perfabs/Bullet/MissileStandard01";
        m_FireAudioResouce = "Perfabs/Audio/PuHu";
        Description = "标准系列内卷的结果，装载了9枚标准01火箭弹。";
    }

    public override FlyItem Fire(GameObject ship, WeaponSlot slot, Vector3 position, Vector3 direction)
    {
        Slot = slot;
        m_MultiFireShip = ship;
        m_MagazineSize = m_MagazineSizeMax;

        // The trigger call returns no projectile; the nine missiles come later from update.
        return null;
    }

    public override int update()
    {
        base.update();
        if (m_MagazineSize > 0)
        {
            m_ContinueFireTimeCount += Time.deltaTime;
            if (m_ContinueFireTimeCount >= m_ShotVelocity)
            {
                m_MagazineSize--;
                m_ContinueFireTimeCount = 0;
                // Position and direction are read from the slot at each shot, so later missiles
                // follow the slot as it turns. The returned projectile is not kept.
                base.Fire(m_MultiFireShip, Slot, Slot.transform.position, Slot.CurrentWeaponDirection);
            }
        }
        return 1;
    }
}
