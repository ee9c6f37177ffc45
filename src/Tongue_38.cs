/*
 * Defines a small, cheap main-slot kinetic weapon configured only through constructor values; all
 * behaviour is inherited from Weapon.
 */
using UnityEngine;

/// <summary>
/// Plain single-shot weapon on the base Fire path.
/// </summary>
class Tongue_38 : Weapon
{
    public Tongue_38()
    {
        m_Price = 80;
        m_Type = ItemsType.WEAPON_SMALL_KINETICS_TONGUE_38;
        m_Speciality = Weapon.Speciality.MAIN;
        ResearchInfluence = InfluenceMG.INFLUENCE_OTHER;
        ShutRange = 8.5f;
        // The ShutVelocity of 2.2 lies between the spear weapons' values and the much smaller
        // values of the rapid-fire guns.
        ShutVelocity = 2.2f;
        BulletFlyVelocity = 12.8f;
        Damage = 45;
        TurnSpeed = 90;    //度/秒
        m_DropRate = 0.2f;
        m_ExplotionScale = 0.3f;
        Name = "长舌炮-38";
        Perview = "Textures/Weapon/WeaponSmall/Tongue-38";
        WeaponResource = "Perfabs/Weapon/Small/Tongue-38";
        BulletResource = "Perfabs/Bullet/LiveBullet";
        m_FireAudioResouce = "Perfabs/Audio/Pong";
        Description = "长舌炮-38是长舌炮系列中最小的炮台，有着不错的射程。他的设计核心理念就是轻量化，几乎不会影响到航速的重量让该武器成为了太阳系中最常用的武器。当然，最重要的还是他便宜。";
    }
}
