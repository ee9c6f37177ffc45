/*
 * Charges a crystal bullet while the skill is held and fires it once the presses stop. LaunchSkill
 * creates the bullet and Update keeps it at the charge point. PressSkill, called while the skill
 * is held, moves ship electricity into m_ChargeEnergy and resets m_ChargeTimeCount to 0.5. Update
 * drains that timer on frames without a press, and at zero with energy stored it launches the
 * bullet along transform.up and pushes the ship back. Online, only the server runs the charge
 * logic, while clients handle the charge sound and get the release sound by RPC.
 */
using Mirror;
using UnityEngine;

public class HighEnergyCrystalGunery : Ship
{
    public HighEnergyCrystalBullet m_HighEnergyCrystalBullet;

    public HighEnergyCrystalBullet m_CurrentBullet;
    public GameObject m_ChargePoint;

    public AudioSource m_StartChargeAudio;
    public AudioSource m_EndChargeAudio;
    public AudioSource m_ChargeAudio;
    /// <summary>
    /// Electricity stored in the held bullet so far; it goes back to zero on release or when the
    /// bullet explodes.
    /// </summary>
    private float m_ChargeEnergy;
    /// <summary>
    /// Grace timer kept between 0 and 0.5 s, so the bullet is released about 0.5 s after the last
    /// successful press.
    /// </summary>
    private float m_ChargeTimeCount;
    /// <summary>
    /// Set by PressSkill and cleared every Update, so the timer only drains on frames with no
    /// press.
    /// </summary>
    private bool m_ChargeFlag;

    protected void Start()
    {
        base.Start();
    }

    /// <summary>
    /// Set when a bullet is created, so the first PressSkill after that takes a flat 300 instead of
    /// a per-frame amount.
    /// </summary>
    bool FirstActive;
    protected new void Update()
    {
        base.Update();
        // Clients skip the charge and release logic; the server's result reaches them through the
        // bullet's network state and RpcEmitHighEnergyBullet.
        if (UtilsGame.IsOnline() && !UtilsGame.IsServer(this.gameObject))
        {
            return;
        }
        if (!m_ChargeFlag)
        {
            // The clamp stops at 0, which lets the exact == 0 test below match.
            m_ChargeTimeCount = Mathf.Clamp(m_ChargeTimeCount - Time.deltaTime, 0.0f, 0.5f) ;
        }
        m_ChargeFlag = false;

        // Release needs an expired timer and stored energy; a press without enough electricity
        // zeroes the timer, so any charge already stored is fired on this frame.
        if (m_ChargeTimeCount == 0 && m_ChargeEnergy > 0)
        {
            m_ChargeEnergy = 0;
            m_ChargeTimeCount = 0;

            if (m_CurrentBullet)
            {

                // Hands the bullet over to normal flight: direction, speed, damage type, owner and
                // influence, with m_IsEmit marking it as fired.
                m_CurrentBullet.NetworkFlyDirection = transform.up;
                m_CurrentBullet.FlyVelocity = 10;
                m_CurrentBullet.WeaponClassName = "none";
                m_CurrentBullet.WeaponType = Weapon.DamageType.TYPE_ENERGY;
                m_CurrentBullet.Ship = gameObject;
                m_CurrentBullet.m_Influence = m_ShipStruct.Influence;
                m_CurrentBullet.m_IsEmit = true;
                // Detaching OnCurrentBulletBoom means a later explosion no longer resets this
                // ship's charge state.
                m_CurrentBullet.OnBoomCallback = null;

                // The push grows with the charge: 600 energy gives a force of 120 opposite to the
                // firing direction.
                AddForce(-transform.up, m_CurrentBullet.Energy / 5f);

                if (UtilsGame.IsOnline() && UtilsGame.IsServer(this.gameObject))
                {
                    // Lets clients switch from the charge sound to the release sound.
                    RpcEmitHighEnergyBullet(-transform.up, m_CurrentBullet.Energy / 5f);
                }

                // Dropping the reference lets fireByWeaponGourp start a new bullet once UseSkill
                // is cleared again.
                m_CurrentBullet = null;

                if (m_EndChargeAudio)
                {
                    m_EndChargeAudio.Play();
                }
                if (m_ChargeAudio)
                {
                    m_ChargeAudio.Stop();
                }

            }
        }


        // Keeps an unreleased bullet at the charge point every frame as the ship moves.
        if (m_CurrentBullet)
        {
            m_CurrentBullet.transform.position = m_ChargePoint.transform.position;
        }

    }

    [ClientRpc]
    private void RpcEmitHighEnergyBullet(Vector3 emitDirection, float force)
    {
        // The server already changed these sounds in Update.
        if (UtilsGame.IsServer(this.gameObject))
            return;
        if (m_EndChargeAudio)
        {
            m_EndChargeAudio.Play();
        }
        if (m_ChargeAudio)
        {
            m_ChargeAudio.Stop();
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Only a bullet that has not been released is still referenced here; it goes back to the
        // pool, or is destroyed if the pool does not take it.
        if (m_CurrentBullet)
        {
            if (!BulletPool.get().Recycle(m_CurrentBullet.gameObject))
            {
                Destroy(m_CurrentBullet.gameObject);
            }
        }


    }

    /// <summary>
    /// Letting go of fire clears UseSkill (through a command on clients), so the next press can
    /// start a new charge.
    /// </summary>
    public override void FireUp(int groupIndex)
    {
        if (UtilsGame.IsOnline() && !UtilsGame.IsServer(this.gameObject))
        {
            CmdSetUseSkill(false);
        }
        else
        {
            UseSkill = false;
        }

    }

    /// <summary>
    /// On the server, fire starts a charge only when no bullet is held and UseSkill is clear;
    /// clients play the charge sound and defer to the base method.
    /// </summary>
    public override void fireByWeaponGourp(int groupIndex)
    {
        if (UtilsGame.IsOnline() && !UtilsGame.IsServer(this.gameObject))
        {
            if(m_ChargeAudio && !m_ChargeAudio.isPlaying)
            {
                m_ChargeAudio.Play();
            }
            base.fireByWeaponGourp(groupIndex);
            return;
        }
        if (m_CurrentBullet == null && UseSkill == false)
        {
            LaunchSkill();
            UseSkill = true;
        }
    }

    public override bool LaunchSkillInClient()
    {
        if (base.LaunchSkillInClient() == false)
        {
            return false;
        }
        if (UtilsGame.IsOnline() && !UtilsGame.IsServer(this.gameObject))
        {
            if (m_ChargeAudio && !m_ChargeAudio.isPlaying)
            {
                m_ChargeAudio.Play();
            }
        }
        return true;
    }

    public override bool LaunchSkill()
    {
        if (base.LaunchSkill() == false)
        {
            return false;
        }

        // At least 300 electricity is needed, the same flat amount the first PressSkill takes.
        if (m_ShipStruct.Electric < 300f)
        {
            MessageShow.Instance.Messaage("能量不足~");
            return false;
        }

        if (m_CurrentBullet == null && m_ShipStruct.Electric > 300f)
        {
            m_CurrentBullet = GameObject.Instantiate(m_HighEnergyCrystalBullet);

            m_CurrentBullet.m_IsEmit = false;
            m_CurrentBullet.Ship = gameObject;
            // If the held bullet explodes before release, this callback clears it so charging can
            // restart.
            m_CurrentBullet.OnBoomCallback = new Callback(OnCurrentBulletBoom);

            if (UtilsGame.IsOnline() && UtilsGame.IsServer(this.gameObject))
            {
                UtilsGame.SpawnInServer(m_CurrentBullet.gameObject);
            }
            FirstActive = true;
            if (m_ChargeAudio && !m_ChargeAudio.isPlaying)
            {
                m_ChargeAudio.Play();
            }
        }
        return true;
    }

    public override bool PressSkill()
    {
        // The per-frame cost follows frame time: power 100 at 0.02 s costs 2.
        float electriNeed = m_ShipStruct.m_ElectricPower * Time.deltaTime;
        if(FirstActive)
        {
            electriNeed = 300;
        }
        FirstActive = false;

        // Not enough electricity: the timer is zeroed so the next Update fires whatever is already
        // charged, and true is still returned.
        if(electriNeed > m_ShipStruct.Electric)
        {
            m_ChargeTimeCount = 0f;
            return true;
        }
        m_ChargeFlag = true;
        // Refreshing the grace window keeps the charge alive while presses keep coming.
        m_ChargeTimeCount = 0.5f;

        // The flag and timer are already set at this point even when no bullet exists, and false
        // is returned.
        if (m_CurrentBullet == null)
        {
            return false;
        }

        m_ChargeEnergy += electriNeed;
        m_ShipStruct.Electric -= electriNeed;

        if(m_CurrentBullet)
        {
            m_CurrentBullet.Energy = m_ChargeEnergy;
        }

        
        return true;
    }

    /// <summary>
    /// The held bullet exploded: it is deactivated and dropped, the charge sound stops, and
    /// UseSkill and the stored energy are reset so a fresh charge can begin.
    /// </summary>
    private void OnCurrentBulletBoom()
    {
        m_CurrentBullet.OnBoomCallback = null;
        m_CurrentBullet.Death = true;
        m_CurrentBullet.gameObject.SetActive(false);
        m_CurrentBullet = null;
        if(m_ChargeAudio)
        {
            m_ChargeAudio.Stop();
        }
        UseSkill = false;
        m_ChargeEnergy = 0;
    }


}
