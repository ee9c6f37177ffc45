/*
 * Sets up a middle-level fight-type UAV with 100 rounds per craft, a 300 range, 500 electric per
 * launch and 150 damage. Launching and recycling come entirely from UAV.
 */
using UnityEngine;

class Qiqi_P : UAV
{

    public Qiqi_P()
    {
        m_Price = 233;
        m_AmmoCapacity = 100;
        m_Speciality = Weapon.Speciality.MAIN;
        m_Type = ItemsType.NETFRIEND_WEAPON_MIDDLE_UAV_QIQI_P;
        ResearchInfluence = InfluenceMG.INFLUENCE_EARTH;
        m_DamageType = DamageType.TYPE_EXPLOSION;
        m_Level = Weapon.Level.LEVEL_MIDDLE;
        ShutRange = 300f;
        ShutVelocity = 13.4f;
        BulletFlyVelocity = 2.8f;
        Damage = 150f;
        m_ShotErrorValueBase = 0;
        m_ShotErrorValueMax = 0;
        m_DropRate = 0.025f;
        m_UAVHP = 90f;
        // Recycle refunds 75% of this cost, so 375 of the 500 comes back when a craft is recycled.
        m_BornSpend = 500f;
        m_UAVType = UAVType.TYPE_FIGHT;
        Name = "琪柒-P";
        Perview = "Textures/Weapon/WeaponMiddle/NetFriend/Qiqi-P";

        WeaponResource = "Perfabs/Weapon/Middle/NetFriend/Qiqi-P";
        BulletResource = "Perfabs/Bullet/NetFriend/UAV/Qiqi-P";
        m_FireAudioResouce = "Perfabs/Audio/PuHu";
        Description = "RT";
    }
}
