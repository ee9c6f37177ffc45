/*
 * Sets up a middle-level bomb-type carrier aircraft on top of UAV. Each craft carries one round,
 * costs 400 electric to launch, has 90 HP and has zero shot error.
 */
using UnityEngine;

class Jeremy : UAV
{

    public Jeremy()
    {
        m_Price = 3000;
        // FireRequst copies this onto every launched UAVFunction, so each craft takes a single
        // shot.
        m_AmmoCapacity = 1;
        m_Speciality = Weapon.Speciality.MAIN;
        m_Type = ItemsType.WEAPON_MIDDLE_UAV_JEREMY;
        ResearchInfluence = InfluenceMG.INFLUENCE_EARTH;
        m_DamageType = DamageType.TYPE_EXPLOSION;
        m_Level = Weapon.Level.LEVEL_MIDDLE;
        ShutRange = 200f;
        ShutVelocity = 13.4f;
        BulletFlyVelocity = 2.8f;
        Damage = 250f;
        m_ShotErrorValueBase = 0;
        m_ShotErrorValueMax = 0;
        m_DropRate = 0.025f;
        m_UAVHP = 90f;
        m_BornSpend = 400f;
        m_UAVType = UAVType.TYPE_BOMB;
        Name = "杰瑞米(舰载机)";
        Perview = "Textures/Weapon/WeaponMiddle/Jeremy";

        WeaponResource = "Perfabs/Weapon/Middle/Jeremy";
        BulletResource = "Perfabs/Bullet/UAV/Jeremy";
        m_FireAudioResouce = "Perfabs/Audio/PuHu";

        Description = "搭载了毒蛇-S制导导弹，可以让母舰在超远距离打击无护盾目标，缺点是发射一发导弹后需要回到母舰补给。";
    }
}
