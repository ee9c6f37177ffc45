using UnityEngine;

/// <summary>
/// Small point-defence gun on the base Fire path: short range, quick fire, light rounds. Every new
/// pilot gets two.
/// </summary>
class LightMachineGun : Weapon
{
    public LightMachineGun()
    {
        m_Price = 120;
        m_Type = ItemsType.WEAPON_SMALL_KINETICS_LIGHT_MACHINE_GUN;
        m_DamageType = Weapon.DamageType.TYPE_KINETIC;
        m_Speciality = Weapon.Speciality.POINT_DEFENSE;
        ResearchInfluence = InfluenceMG.INFLUENCE_OTHER;
        ShutRange = 4f;
        ShutVelocity = 0.2f;
        BulletFlyVelocity = 10f;
        Damage = 5;
        TurnSpeed = 120;    //度/秒
        m_DropRate = 0.25f;
        m_ExplotionScale = 0.2f;
        Name = "轻机枪";
        Perview = "Textures/Weapon/WeaponSmall/LightMachineGun";
        WeaponResource = "Perfabs/Weapon/Small/LightMachineGun";
        BulletResource = "Perfabs/Bullet/LiveBullet";
        m_FireAudioResouce = "Perfabs/Audio/Da";
        Description = "几乎每艘舰船出厂时都会配备的轻机枪，射程很短，威力也很小，但射速快、转得也快，用来拦截靠近的导弹和舰载机再合适不过。";
    }
}
