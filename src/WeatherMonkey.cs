/*
 * Sets up a small explosive missile from the folk influence with a price of 7 and 1.7 damage. The
 * constructor sets neither m_Speciality nor m_Level, so both keep their inherited values. Firing
 * goes through Missile.Fire unchanged.
 */
using UnityEngine;

public class WeatherMonkey : Missile
{
    public WeatherMonkey()
    {
        m_Price = 7;
        m_Type = ItemsType.WEAPON_SMALL_WEATHERMONKEY;
        ResearchInfluence = InfluenceMG.INFLUENCE_FOLK;
        m_DamageType = DamageType.TYPE_EXPLOSION;
        ShutRange = 8.0f;
        m_TrunVelocity = 60f;
        ShutVelocity = 0.8f;
        BulletFlyVelocity = 6f;
        Damage = 1.7f;
        m_DropRate = 0.04f;
        // Acceleration is 100, the same as Cupid, against the Missile default of 1.0.
        m_Acceleration = 100f;
        Name = "窜天猴";
        Perview = "Textures/Weapon/WeaponSmall/WeatherMonkey";

        WeaponResource = "Perfabs/Weapon/Small/WeatherMonkey";
        BulletResource = "Perfabs/Bullet/WeatherMonkey";
        m_FireAudioResouce = "Perfabs/Audio/Buillllllll";

        Description = "这里是比比西为您报道，近日外国一男子研发了能在太空中飞行八公里的窜天猴，在国际公共太空中释放，打中了巡游的护卫舰，造成了及其恶劣的影响。在这里比比西提醒各位，请不要在太空里释放烟花爆竹，让我们一起来维护美好的太空。比比西将为您持续报道。";
    }
}
