/*
 * Sets up a middle-level kinetic missile weapon whose shots start ahead of the firing point. Fire
 * records the ship, slot, position and direction, sets a counter of 3 and picks a random interval
 * between 0.3 and 0.6. It then launches one projectile through Missile.Fire from a point moved
 * along the aim direction, and passes that projectile to the fly-item manager's remove call.
 * update defers to the base class and reports 1.
 */
using UnityEngine;

class BlueFairy : Missile
{
    float m_ContinueFireTime = 0.1f;
    float m_ContinueFireTimeCount = 0;
    int m_MultiFire;
    GameObject m_MultiFireShip;
    Vector3 m_MultiFirePosition;
    Vector3 m_MultiFireDirection;

    public BlueFairy()
    {
        m_Price = 1600;
        m_Type = ItemsType.WEAPON_MIDDLE_KINETICS_BLUE_FAIRY;
        m_Speciality = Weapon.Speciality.MAIN;
        ResearchInfluence = InfluenceMG.INFLUENCE_EARTH;

        ShutRange = 4.0f;
        ShutVelocity = 8f;
        BulletFlyVelocity = 0.1f;
        Damage = 200;
        TurnSpeed = 80f;
        m_DropRate = 0.08f;
        m_ExplotionScale = 0.6f;
        m_Hp = 50;
        Name = "蓝精灵";
        Perview = "Textures/Weapon/WeaponMiddle/BlueFairy";

        WeaponResource = "Perfabs/Weapon/Middle/BlueFairy";
        BulletResource = "Perfabs/Bullet/BlueFairy";
        m_FireAudioResouce = "Perfabs/Audio/Chu";

        m_Level = Weapon.Level.LEVEL_MIDDLE;

        Description = "它就静静的呆在哪里！直到有人踩了它一脚！";
    }

    public override FlyItem Fire(GameObject ship, WeaponSlot slot, Vector3 position, Vector3 direction)
    {
        if (ship)
        {
            m_Ship = ship.GetComponent<Ship>();
        }
        Slot = slot;
        m_MultiFireShip = ship;
        m_MultiFirePosition = position;
        m_MultiFireDirection = direction;
        m_MultiFire = 3;
        m_ContinueFireTime = UnityEngine.Random.Range(0.3f, 0.6f);
        // With ShutRange 4 the spawn point is position + direction * 3, so a unit direction starts
        // the projectile three units out.
        FlyItem m = base.Fire(ship, slot, position + direction * (ShutRange - 1), direction);
        // The projectile is passed to RemoveFlyItem right after it is created, but the caller
        // still receives it as the return value.
        FlyItemManager.Instance.RemoveFlyItem(m);
        return m;
    }

    public override int update()
    {
        // The base result is discarded, so this method returns 1 whatever base.update reports.
        base.update();
        return 1;
    }
}
