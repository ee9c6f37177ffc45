/*
 * Fills in the fixed stats of one weapon kind in its constructor: price, damage type, level,
 * range, firing and round speeds, damage, turn rate, drop rate and blast size, plus its name,
 * description and resource paths.
 */
using UnityEngine;

/// <summary>
/// Middle kinetic cannon on the base Fire path: steady fire at a middling range.
/// </summary>
class AutoGunnery : Weapon
{
    public AutoGunnery()
    {
        m_Price = 420;
        m_Type = ItemsType.WEAPON_MIDDLE_KINETICS_AUTO_GUNNERY;
        m_DamageType = Weapon.DamageType.TYPE_KINETIC;
        m_Speciality = Weapon.Speciality.MAIN;
        ResearchInfluence = InfluenceMG.INFLUENCE_OTHER;
        m_Level = Level.LEVEL_MIDDLE;
        // Driver.FightRange uses a ship's largest ShutRange as its fighting distance.
        ShutRange = 10f;
        ShutVelocity = 1.6f;
        BulletFlyVelocity = 11f;
        Damage = 75;
        TurnSpeed = 70;    //度/秒
        m_DropRate = 0.12f;
        // FlyItem.BoomEffect multiplies the explosion's scale by this.
        m_ExplotionScale = 0.4f;
        Name = "自动巨炮";
        Perview = "Textures/Weapon/WeaponMiddle/AutoGunnery";
        WeaponResource = "Perfabs/Weapon/Middle/AutoGunnery";
        BulletResource = "Perfabs/Bullet/LiveBullet";
        m_FireAudioResouce = "Perfabs/Audio/Pong";
        Description = "中型舰船最常见的自动装填火炮，射速、射程和威力都中规中矩，没有明显的短板，也没有什么亮点。";
    }
}
