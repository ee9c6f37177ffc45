/*
 * Draws a continuous beam with a LineRenderer instead of spawning projectiles. Init builds the
 * line, a looping sound and a hit particle effect under the slot, so it must run before Fire. Each
 * Fire call spends electricity, raycasts along the aim, damages the nearest qualifying hit, sizes
 * the line to that distance and pushes m_IsBilibili toward 1. update lowers m_IsBilibili once no
 * Fire has arrived for m_Attenuation seconds, which shrinks the width and alpha and hides the line
 * at zero. FireOnlyEffect follows the same path with damage turned off.
 */
using UnityEngine;

internal class Laser : Weapon
{
    public override void Init(Ship ship, WeaponSlot slot)
    {
        base.Init(ship, slot);
        // Fire resets m_AttenuationCount to 0 and update adds deltaTime to it, so this value is
        // the idle time in seconds before the beam starts fading.
        m_Attenuation = ShutVelocity;
        GameObject newLaser = new GameObject();
        newLaser.name = "Laser";
        m_Laser = newLaser.AddComponent<LineRenderer>();
        // Both points start at the origin; Fire overwrites them on every call.
        Vector3[] pos = new Vector3[2];
        m_Laser.SetPositions(pos);
        m_Laser.numCapVertices = 4;
        m_Laser.startWidth = m_Width;
        m_Laser.endWidth = m_Width;
        m_Laser.gameObject.SetActive(false);

        m_Laser.startColor = m_StartColor;
        m_Laser.endColor = m_EndColor;
        // Positions are local to the line object, which Fire reparents to the emitter, so point 1
        // on local +Y follows the emitter's facing.
        m_Laser.useWorldSpace = false;
        m_Laser.material = Resources.Load<Material>("Materials/Effects/Laser");
        m_Laser.material.color = new Vector4(1f, 1f, 1f, 1.0f);
        m_Laser.sortingLayerName = "Item";
        m_Laser.transform.SetParent(slot.transform, false);

        m_LaserDuration = GameObject.Instantiate(Resources.Load<AudioSource>("Perfabs/Audio/LaserDuration")).GetComponent<AudioSource>();
        if (m_LaserDuration)
        {// 持续的激光音效对象
            m_LaserDuration.transform.SetParent(m_Laser.transform);
            m_LaserDuration.loop = true;
        }

        GameObject boomEndObject = GameObject.Instantiate(Resources.Load<GameObject>(m_BoomEndEffect));
        if (boomEndObject)
        {// 激光命中效果
            m_LaserBoomEndObj = boomEndObject.GetComponent<ParticleSystem>();
            m_LaserBoomEndObj.transform.SetParent(m_Laser.transform);
            m_LaserBoomEndObj.transform.localScale = new Vector3(1, 1, 1);
            m_LaserBoomEndObj.transform.localPosition = new Vector3(0, 0, 0);
        }
    }

    private ParticleSystem m_LaserBoomEndObj;
    protected float m_Attenuation = 1f;
    protected float m_EnergyConsumption = 3;
    protected float m_AttenuationCount = 1f;
    protected LineRenderer m_Laser;
    protected string m_BoomEndEffect = "Perfabs/Effect/LaserBoomEnd";
    protected Vector4 m_StartColor = new Vector4(1f, 1f, 0f, 1f);
    protected Vector4 m_EndColor = new Vector4(1f, 1f, 0f, 1f);
    private AudioSource m_LaserDuration;
    /// <summary>
    /// Cleared by FireOnlyEffect so that Fire skips CalcDamage and leaves m_ShotErrorValue
    /// untouched.
    /// </summary>
    private bool IsDamage = true;

    public Laser()
    {
        Damage = 10;
        m_ShotErrorValueBase = 0f;
        m_ShotErrorValueMax = 1f;
        m_ShotErrorValueIncrement = 0.5f;
    }
    public float m_Width = 0.4f;
    /// <summary>
    /// Beam intensity from 0 to 1. Fire raises it, update lowers it, and it also shifts the line's
    /// start point.
    /// </summary>
    public float m_IsBilibili;
    public override FlyItem Fire(GameObject ship, WeaponSlot slot, Vector3 position, Vector3 direction)
    {
        Ship ownerShip = ship.GetComponent<Ship>();

        // With too little electricity Fire returns before touching the beam, and update then fades
        // it out.
        if (ownerShip.m_ShipStruct.Electric < m_EnergyConsumption)
        {
            return null;
        }

        ownerShip.m_ShipStruct.Electric -= m_EnergyConsumption;
        m_Laser.gameObject.transform.SetParent(slot.EmiterObject.transform, false);
        // Dividing by the slot's lossy scale cancels its scaling; a slot scale of 2 gives 0.5, so
        // lengths and widths keep their world size.
        m_Laser.transform.localScale = new Vector3(
            1 / slot.transform.lossyScale.x,
            1 / slot.transform.lossyScale.y,
            1 / slot.transform.lossyScale.z
            );
        m_LaserDuration.gameObject.transform.SetParent(slot.EmiterObject.transform);
        m_LaserDuration.gameObject.transform.localPosition = new Vector3(0, 0, 0);

        // The ray length starts at full range and is cut to the hit distance when a qualifying
        // collider is found.
        float raycastHitDis = ShutRange;
        int mask = LayerMask.GetMask("Ship") | LayerMask.GetMask("Shild") | LayerMask.GetMask("Missile");
        RaycastHit2D[] raycastHit = Physics2D.RaycastAll(
            slot.transform.position,
            direction,
            raycastHitDis,
            mask
            );
        bool isHit = false;
        // m_ShotErrorValue is set to 1 only on damaging shots; update checks it above 0 to replay
        // the effect on online clients.
        if (IsDamage)
        {
            m_ShotErrorValue = 1;
        }
        // RaycastAll returns hits sorted by distance, so the first hit that qualifies is the
        // nearest one.
        foreach (RaycastHit2D hit in raycastHit)
        {
            // Hits that pass UtilsGame.IsNotOfShip or carry a MissileFunction stop the beam; other
            // hits are passed over.
            if (hit && (UtilsGame.IsNotOfShip(ownerShip, hit.collider.gameObject) || hit.collider.gameObject.GetComponent<MissileFunction>() != null))
            {
                isHit = true;
                // The hit point is flattened to z 0 before its distance from the line's world
                // position is taken.
                raycastHitDis = (new Vector3(hit.point.x, hit.point.y, 0) - m_Laser.transform.position).magnitude;
                if (IsDamage)
                {
                    FlyItem.CalcDamage(hit.collider, ship, Damage, m_DamageType);
                }
                if (m_LaserBoomEndObj)
                {
                    m_LaserBoomEndObj.transform.position = hit.point;
                    // Both paths leave the loop, so at most one collider is damaged per call
                    // whether or not the effect was already playing.
                    if (!m_LaserBoomEndObj.isPlaying)
                    {
                        m_LaserBoomEndObj.Play();
                        break;
                    }
                }
                break;
            }
        }
        // With no qualifying hit, a playing impact effect is stopped so it does not stay at an old
        // hit point.
        if (!isHit && m_LaserBoomEndObj && m_LaserBoomEndObj.isPlaying)
        {
            m_LaserBoomEndObj.Stop();
        }
        // The start point moves along Y by intensity times width; at intensity 0.5 and width 0.4
        // it sits at y 0.2.
        m_Laser.SetPosition(0, new Vector3(0, m_IsBilibili * m_Width, 0));
        m_Laser.SetPosition(1, new Vector3(0, 1, 0) * raycastHitDis);
        // Intensity is exactly 0 only on the first call after a full fade, so the fire sound and
        // the loop start once per burst.
        if (m_IsBilibili == 0)
        {
            PlayFireSound(ownerShip, position);
            m_LaserDuration.loop = true;
            m_LaserDuration.Play();
        }
        // The intensity rises 10 per second; with deltaTime 0.02 each call adds 0.2 and reaches 1
        // after five calls.
        m_IsBilibili = Mathf.Clamp(m_IsBilibili + Time.deltaTime * 10, 0f, 1f);
        m_AttenuationCount = 0;
        m_Laser.gameObject.SetActive(true);
        // Always returns null, because the beam spawns no FlyItem.
        return null;
    }

    public override void FireOnlyEffect(GameObject ship, WeaponSlot slot, Vector3 position, Vector3 direction)
    {
        if (ship)
        {
            m_Ship = ship.GetComponent<Ship>();
        }
        if (slot != null)
        {
            Slot = slot;
        }

        // Turning off damage before Fire makes this call purely visual, with the same beam, sound
        // and impact effect.
        IsDamage = false;
        Fire(ship, slot, position, direction);
    }
    public override int update()
    {
        // On an online client, for a ship that is neither the server nor the local player, a
        // recent shot replays the beam effect locally.
        if (UtilsGame.IsOnline() && m_Ship && !UtilsGame.IsServer(m_Ship.gameObject) && !m_Ship.isLocalPlayer && m_ShotErrorValue > 0 && Slot)
        {// 联机客户端
            Slot.FireOnlyEffect();
        }

        base.update();
        // At zero intensity the sound loop is turned off and update returns early without touching
        // the line.
        if (m_IsBilibili <= 0f)
        {
            // 没开火了
            if (m_LaserDuration.loop)
            {
                m_LaserDuration.loop = false;
            }
            return 1;
        }
        m_AttenuationCount += Time.deltaTime;
        // The fade runs 2 per second once idle; with m_Attenuation 1, full intensity stays for 1
        // second and then drops to 0 in 0.5 seconds.
        if (m_AttenuationCount >= m_Attenuation)
        {
            m_IsBilibili = Mathf.Clamp(m_IsBilibili - Time.deltaTime * 2f, 0f, 1f);
        }
        if (m_IsBilibili <= 0f)
        {
            m_Laser.gameObject.SetActive(false);
        }
        float val = Mathf.Clamp(m_IsBilibili, 0f, 1f);
        // Start alpha is val times 10, so it stays opaque until val falls below 0.1. End alpha
        // never drops under 0.5; at val 0.05 both are 0.5.
        m_StartColor.w = Mathf.Clamp(val * 10, 0f, 1f);
        m_EndColor.w = Mathf.Clamp(val, 0.5f, 1f);

        m_Laser.startColor = m_StartColor;
        m_Laser.endColor = m_EndColor;
        // At val 1 and width 0.4, the beam tapers from 0.52 at the start to 0.32 at the end.
        m_Laser.startWidth = m_Width * 1.3f * val;
        m_Laser.endWidth = m_Width * 0.8f * val;
        return 1;
    }
}
