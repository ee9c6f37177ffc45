/*
 * Turns one Fire call into a timed burst. Fire does not shoot itself; it records the ship, slot
 * and direction and refills the magazine to 120. Each update then calls base.Fire once whenever
 * the accumulated time reaches 0.08 seconds, aiming from the slot's current position and
 * CurrentWeaponDirection rather than the values passed to Fire.
 */
using UnityEngine;

class MachineGunnery_27 : Weapon
{
    private GameObject m_MultiFireShip;
    private Vector3 m_MultiFirePosition;
    private Vector3 m_MultiFireDirection;
    private int m_MagazineSize;
    private int m_MagazineSizeMax = 120;
    private float m_ShotVelocity = 0.08f;
    private float m_ContinueFireTimeCount;
    public MachineGunnery_27()
    {
        m_Price = 550;
        m_Type = ItemsType.WEAPON_MIDDLE_KINETICS_MACHINE_GUNNERY;
        m_Speciality = Weapon.Speciality.MAIN;
        ResearchInfluence = InfluenceMG.INFLUENCE_FIRE_STAR;
        ShutRange = 9.5f;
        ShutVelocity = 14f;
        BulletFlyVelocity = 6;
        Damage = 12;
        TurnSpeed = 60;    //度/秒
        m_ShotErrorValueMax = 45f;
        m_ShotErrorValueIncrement = 0.8f;
        m_ExplotionScale = 0.4f;
        Name = "多管机炮-27";
        Perview = "Textures/Weapon/WeaponMiddle/MachineGunnery-27";
        WeaponResource = "Perfabs/Weapon/Middle/MachineGunnery-27";
        BulletResource = "Perfabs/Bullet/LiveBullet";
        m_FireAudioResouce = "Perfabs/Audio/Pong";
        m_Level = Level.LEVEL_MIDDLE;
        Description = "超强大的火力，任何舰船都不想硬扛下他的一轮炮击。常用在战场上做火力压制，缺点是火炮长时间射击导致炮管过热需要较长的冷却时间，且快速炮击让射击误差飞快的叠加。";
    }
    public override FlyItem Fire(GameObject ship, WeaponSlot slot, Vector3 position, Vector3 direction)
    {
        if (ship)
        {
            m_Ship = ship.GetComponent<Ship>();
        }
        Slot = slot;
        m_MultiFireShip = ship;
        m_MultiFireDirection = direction;
        // A Fire call during a burst refills the magazine to 120 instead of adding a second burst.
        m_MagazineSize = m_MagazineSizeMax;
        // Returns null, so callers get no FlyItem back even though shots follow in update.
        return null;
    }
    public override int update()
    {
        base.update();
        if (m_MagazineSize > 0)
        {
            m_ContinueFireTimeCount += Time.deltaTime;
            // At most one shot fires per frame; at 60 frames per second a shot lands about every 5
            // frames, roughly 0.083 seconds, so 120 shots take about 10 seconds.
            if (m_ContinueFireTimeCount >= m_ShotVelocity)
            {
                m_MagazineSize--;
                // The counter is reset to 0 instead of having 0.08 taken off, so leftover frame
                // time is dropped and the gap between shots is never shorter than 0.08 seconds.
                m_ContinueFireTimeCount = 0;
                base.Fire(m_MultiFireShip, Slot, Slot.transform.position, Slot.CurrentWeaponDirection);
            }
        }
        return 1;
    }
}
