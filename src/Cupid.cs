/*
 * Sets up a small kinetic missile from the folk influence whose Fire launches two missiles per
 * call. Both use the same position and direction, and each is marked as tracing. Only the second
 * projectile is returned, so a caller that keeps the result holds just one of the pair.
 */
using UnityEngine;

public class Cupid : Missile
{
    public Cupid()
    {
        m_Price = 520;
        m_Type = ItemsType.WEAPON_SMALL_MISSILE_CUPID;
        m_Speciality = Weapon.Speciality.MAIN;
        ResearchInfluence = InfluenceMG.INFLUENCE_FOLK;
        m_DamageType = DamageType.TYPE_KINETIC;
        ShutRange = 11f;
        m_TrunVelocity = 100f;
        ShutVelocity = 16.4f;
        BulletFlyVelocity = 7f;
        Damage = 140f;
        m_DropRate = 0.01f;
        m_ShotErrorValueBase = 80;
        m_Hp = 40f;
        m_Acceleration = 100f;
        Name = "丘比特";
        Perview = "Textures/Weapon/WeaponSmall/Cupid";

        WeaponResource = "Perfabs/Weapon/Small/Cupid";
        BulletResource = "Perfabs/Bullet/Cupid";
        m_FireAudioResouce = "Perfabs/Audio/PuHu";
        Description = "民间研制的丘比特导弹.奇怪的造型让人感觉这东西根本跑不起来，但它以一种奇怪的逻辑在运作，护盾被他碰见了都会被软化，专业的名词是EMP爆弹。专业的工程师根本不屑去捣鼓这个东西，所以该武器一直没有被量产，价格高高挂起。";
    }

    public override FlyItem Fire(GameObject ship, WeaponSlot slot, Vector3 position, Vector3 direction)
    {
        Slot = slot; 
        // Missile.Fire copies m_Hp and m_Target onto the projectile. The as cast gives null for
        // anything that is not a MissileFunction, so the flag is set only on real missiles.
        MissileFunction m = base.Fire(ship, slot, position, direction) as MissileFunction;
        if (m)
        {
            m.m_Trace = true;
        }
        // A second, separate launch from the same point. Its result is the one handed back.
        FlyItem f = base.Fire(ship, slot, position, direction);
        m = f as MissileFunction;
        if (m)
        {
            m.m_Trace = true;
        }
        return f;
    }
}
