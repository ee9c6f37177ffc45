/*
 * Defines a point-defence weapon whose Fire spawns three projectiles through the base path: one at
 * the given position and one on each side of it. The spawned projectiles are not returned to the
 * caller.
 */
using UnityEngine;

class ThreeLightMachineGun : Weapon
{
    public ThreeLightMachineGun()
    {
        m_Price = 333;
        m_Type = ItemsType.WEAPON_MIDDLE_KINETICS_THREE_LIGHT_MACHINE_GUN;
        m_Speciality = Weapon.Speciality.POINT_DEFENSE;
        ResearchInfluence = InfluenceMG.INFLUENCE_OTHER;
        ShutRange = 3.5f;
        ShutVelocity = 0.1f;
        BulletFlyVelocity = 10f;
        Damage = 5;
        TurnSpeed = 140;    //度/秒
        m_DropRate = 0.18f;
        m_ExplotionScale = 0.3f;
        Name = "三管轻机枪";
        Perview = "Textures/Weapon/WeaponMiddle/ThreeLightMachineGun";
        WeaponResource = "Perfabs/Weapon/Middle/ThreeLightMachineGun";
        BulletResource = "Perfabs/Bullet/LiveBullet";
        m_FireAudioResouce = "Perfabs/Audio/Da";
        m_Level = Level.LEVEL_MIDDLE;
        Description = "加强版的轻机枪，密集的弹幕很难让飞行道具靠近";
    }
    public override FlyItem Fire(GameObject ship, WeaponSlot slot, Vector3 position, Vector3 direction)
    {
        if (ship)
        {
            m_Ship = ship.GetComponent<Ship>();
        }
        Slot = slot;
        // Crossing the aim with the z axis gives a sideways vector in the XY plane; an aim of
        // (0,1,0) gives (1,0,0), so the side shots sit at x plus and minus 0.1.
        Vector3 right = Vector3.Cross(direction, Vector3.forward);
        // The offset is 0.1 only when direction has unit length, because right is not normalised.
        Vector3 position2 = right * 0.1f;

        base.Fire(ship, Slot, position + position2, direction);
        position2 = right * (-0.1f);
        base.Fire(ship, Slot, position + position2, direction);
        base.Fire(ship, Slot, position, direction);

        // Returns null even though three projectiles were spawned.
        return null;
    }
}
