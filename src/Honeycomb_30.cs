/*
 * Sets up a middle-level missile salvo that fires over time instead of on the trigger call. Fire
 * stores the ship, slot and direction, refills the magazine to 30 and returns null. update then
 * releases one tracing missile through Missile.Fire each time 0.16 s of frame time builds up,
 * using the slot's current transform position and weapon direction, until the magazine is empty. A
 * full salvo takes about 30 × 0.16 = 4.8 s, and calling Fire mid-salvo refills it to 30.
 */
using UnityEngine;

public class Honeycomb_30 : Missile
{
    GameObject m_MultiFireShip;
    Vector3 m_MultiFirePosition;
    Vector3 m_MultiFireDirection;
    int m_MagazineSizeMax = 30;
    int m_MagazineSize;
    float m_ContinueFireTimeCount = 0;
    float m_ShotVelocity = 0.16f;

    public Honeycomb_30()
    {
        m_Price = 999;
        m_Speciality = Weapon.Speciality.RUIN;
        m_Type = ItemsType.WEAPON_MIDDLE_MISSILE_HONEYCOMB_30;
        ResearchInfluence = InfluenceMG.INFLUENCE_EARTH;
        m_DamageType = DamageType.TYPE_EXPLOSION;
        m_Level = Weapon.Level.LEVEL_MIDDLE;
        ShutRange = 18f;
        m_TrunVelocity = 60f;
        ShutVelocity = 44.4f;
        BulletFlyVelocity = 4.0f;
        Damage = 25f;
        m_Hp = 5f;
        m_ShotErrorValueBase = 130f;
        m_DropRate = 0.05f;
        m_ShotErrorValueMax = 160f;
        m_Acceleration = 10f;
        Name = "蜂巢-30";
        Perview = "Textures/Weapon/WeaponMiddle/Honeycomb-30";

        WeaponResource = "Perfabs/Weapon/Middle/Honeycomb-30";
        BulletResource = "Perfabs/Bullet/Honey";
        m_FireAudioResouce = "Perfabs/Audio/PuHu";
        Description = "地联研发的导弹集群，能够在短时间发射超量的跟踪导弹。造成大面积杀伤，难以拦截，打着又疼是该武器的代名词。当发射过一轮之后，需要大量的时间填装下一次攻击。";
    }

    public override FlyItem Fire(GameObject ship, WeaponSlot slot, Vector3 position, Vector3 direction)
    {
        Slot = slot;
        m_MultiFireShip = ship;
        m_MultiFireDirection = direction;
        m_MagazineSize = m_MagazineSizeMax;

        // The trigger call returns no projectile; every missile of the salvo appears later from
        // update.
        return null;
    }

    public override int update()
    {
        base.update();
        // m_MagazineSize starts at 0, so this branch runs only after Fire has assigned Slot, which
        // the launch below reads.
        if (m_MagazineSize > 0)
        {
            m_ContinueFireTimeCount += Time.deltaTime;
            if (m_ContinueFireTimeCount >= m_ShotVelocity)
            {
                m_MagazineSize--;
                // The counter resets to 0 instead of subtracting the interval, so leftover time is
                // dropped. At 60 fps (0.0167 s frames) the tenth frame reaches 0.167 and fires,
                // making the real spacing slightly above 0.16 s.
                m_ContinueFireTimeCount = 0;
                MissileFunction missile = base.Fire(m_MultiFireShip, Slot, Slot.transform.position, Slot.CurrentWeaponDirection) as MissileFunction;
                if (missile)
                {
                    missile.m_Trace = true;
                    // When ArmShip is set, its game object replaces the m_Target that Missile.Fire
                    // copied onto the missile.
                    if (ArmShip)
                    {
                        missile.m_Target = ArmShip.gameObject;
                    }
                }
            }
        }
        return 1;
    }
}
