/*
 * Sets up a middle-level energy laser with TurnSpeed 0, a 15 range, 20 damage and 8.5 energy
 * consumption, the highest damage and consumption among the lasers here. All behaviour comes from
 * Laser; this class only fills in values.
 */
using UnityEngine;

class HoldeLaser: Laser
{
    public HoldeLaser()
    {
        m_Price = 1800;
        m_Type = ItemsType.WEAPON_MIDDLE_LASER_HOLDE;
        m_Speciality = Weapon.Speciality.MAIN;
        m_Level = Weapon.Level.LEVEL_MIDDLE;
        ResearchInfluence = InfluenceMG.INFLUENCE_EARTH;
        m_ShutRange = 15.0f;
        ShutVelocity = 0.1f;
        TurnSpeed = 0f;
        m_DropRate = 0.04f;
        Name = "霍尔德激光塔";
        Perview = "Textures/Weapon/WeaponMiddle/HoldeLaser";

        WeaponResource = "Perfabs/Weapon/Middle/HoldeLaser";
        BulletResource = "Perfabs/Bullet/GreenBullet";
        m_FireAudioResouce = "Perfabs/Audio/LaserS";
        m_BoomEndEffect = "Perfabs/Effect/TripperBoomEnd";

        Description = "地联的固定激光武器，是地联的激光武器研发组在激光主武器上研发的成果。考虑到能量转化效率，工程部用了最稳定的传输介质导致该武器无法像其他武器一样转动炮台，但恐怖的输出能力仍然在地联中应用广泛。据说该武器的原型由25仔领头的一群疯子科学家开发，后来因为住进了疯人院被迫项目终止，但设计理念却留了下来，诞生了这个地联最恐怖的激光武器。";

        m_Width = 0.5f;
        m_DamageType = DamageType.TYPE_ENERGY;
        Damage = 20f;
        m_EnergyConsumption = 8.5f;
        // The start and end colours are set as four-component vectors. The beam's start value is
        // (0, 0, 1, 1) and its end value is (0.2, 0.4, 1, 1).
        m_StartColor = new Vector4(0, 0, 1.0f, 1.0f);
        m_EndColor = new Vector4(0.2f, 0.4f, 1.0f, 1.0f);
    }
}
