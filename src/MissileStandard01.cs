using UnityEngine;

/// <summary>
/// Small unguided missile on Missile.Fire (rounds do not trace); Sepia's skill also launches it.
/// Viper-S is its guided variant with slightly weaker numbers.
/// </summary>
public class MissileStandard01 : Missile
{
    public MissileStandard01()
    {
        m_Price = 150;
        m_Type = ItemsType.WEAPON_SMALL_MISSILE_STANDARD01;
        m_Speciality = Weapon.Speciality.RUIN;
        ResearchInfluence = InfluenceMG.INFLUENCE_FIRE_STAR;
        m_DamageType = DamageType.TYPE_EXPLOSION;
        ShutRange = 16f;
        m_TrunVelocity = 40f;
        ShutVelocity = 12f;
        BulletFlyVelocity = 4.5f;
        Damage = 180f;
        m_DropRate = 0.2f;
        m_Hp = 15f;
        m_Acceleration = 10f;
        Name = "标准-01";
        Perview = "Textures/Weapon/WeaponSmall/Standard-01";

        WeaponResource = "Perfabs/Weapon/Small/Standard-01";
        BulletResource = "Perfabs/Bullet/MissileStandard01";
        m_FireAudioResouce = "Perfabs/Audio/PuHu";
        Description = "火星空间站量产的标准型火箭弹，不制导，只会沿着发射方向直线飞行，但射程远、威力大，便宜又皮实。";
    }
}
