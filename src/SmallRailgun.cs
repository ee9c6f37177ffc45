/*
 * Two Railgun variants that differ only in constructor values. m_Power sets both the electricity
 * needed for full range and the cap on each shot's cost, through the logic inherited from Railgun.
 */
using UnityEngine;

public class ChargeQuickFirer : Railgun
{
    public ChargeQuickFirer()
    {
        // Full range once m_ElectricPower reaches 34; each shot costs at most 10.2.
        m_Power = 34f;
        m_Price = 249;
        m_Type = ItemsType.WEAPON_SMALL_KINETICS_CHARGEQUICKFIRER;
        m_Speciality = Weapon.Speciality.MAIN;
        ResearchInfluence = InfluenceMG.INFLUENCE_OTHER;

        // This writes m_ShutRange, the base value that Railgun's ShutRange getter scales by the
        // power ratio.
        m_ShutRange = 7.5f;
        ShutVelocity = 0.3f;
        BulletFlyVelocity = 12.8f;
        Damage = 21;
        TurnSpeed = 90;    //度/秒
        m_DropRate = 0.15f;
        m_ExplotionScale = 0.3f;
        Name = "电荷速射炮";
        Perview = "Textures/Weapon/WeaponSmall/ChargeQuickFirer";
        WeaponResource = "Perfabs/Weapon/Small/ChargeQuickFirer";
        BulletResource = "Perfabs/Bullet/GreenBullet";
        m_FireAudioResouce = "Perfabs/Audio/Xiu";

    }
}

public class Railgun_S40 : Railgun
{
    public Railgun_S40()
    {
        // Full range needs m_ElectricPower of 140; each shot costs at most 42, or all of
        // m_ElectricPower when that is lower.
        m_Power = 140f;
        m_Price = 375;
        m_Type = ItemsType.WEAPON_SMALL_KINETICS_RAILGUN_S40;
        m_Speciality = Weapon.Speciality.MAIN;
        ResearchInfluence = InfluenceMG.INFLUENCE_OTHER;

        // Effective range is 15.5 times the power ratio times the range multiplier.
        m_ShutRange = 15.5f;
        ShutVelocity = 1.5f;
        BulletFlyVelocity = 12.8f;
        Damage = 48;
        m_DropRate = 0.1f;
        TurnSpeed = 90;    //度/秒
        m_ExplotionScale = 0.3f;
        Name = "轨道炮-S40";
        Perview = "Textures/Weapon/WeaponSmall/Railgun-S40";
        WeaponResource = "Perfabs/Weapon/Small/Railgun-S40";
        BulletResource = "Perfabs/Bullet/RailgunBullet";
        m_FireAudioResouce = "Perfabs/Audio/Xiu";
    }
}
