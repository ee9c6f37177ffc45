/*
 * Defines a large main-slot kinetic weapon whose stats and resource paths are all set in the
 * constructor. Fire stores the slot on the weapon and then hands off to the base Fire. update runs
 * the base update and then reports 1.
 */
using UnityEngine;

class Gustaf_800 : Weapon
{
    private GameObject m_MultiFireShip;
    private Vector3 m_MultiFirePosition;
    private Vector3 m_MultiFireDirection;
    public Gustaf_800()
    {
        m_Price = 8000;
        m_Type = ItemsType.WEAPON_BIG_KINETICS_GUSTAF_800;
        m_Speciality = Weapon.Speciality.MAIN;
        ResearchInfluence = InfluenceMG.INFLUENCE_OTHER;
        m_Level = Level.LEVEL_BIG;

        ShutRange = 29f;
        ShutVelocity = 46.7f;
        BulletFlyVelocity = 8;
        m_DropRate = 0.02f;
        Damage = 3800;
        TurnSpeed = 15;    //度/秒
        // Shot error values for this weapon: base 18, maximum 50, increment 1 per step.
        m_ShotErrorValueMax = 50f;
        m_ShotErrorValueBase = 18f;
        m_ShotErrorValueIncrement = 1f;
        Name = "古斯塔夫-800";
        Perview = "Textures/Weapon/WeaponBig/Gustaf-800";
        WeaponResource = "Perfabs/Weapon/Big/Gustaf-800";
        BulletResource = "Perfabs/Bullet/Gustaf";
        m_FireAudioResouce = "Perfabs/Audio/Pang";
        Description = "拥有绝对破坏力的超级巨炮，任何舰船都不想被这种巨炮打中。超远距离打击，超强破坏力，超级瞄不准，超级换弹慢。";
    }
    public override FlyItem Fire(GameObject ship, WeaponSlot slot, Vector3 position, Vector3 direction)
    {
        // The slot is stored before base.Fire runs, so the weapon keeps a slot reference after the
        // shot.
        Slot = slot;
        return base.Fire(ship, slot, position, direction);
    }
    public override int update()
    {
        base.update();
        // Returns 1 whatever base.update returned.
        return 1;
    }
}
