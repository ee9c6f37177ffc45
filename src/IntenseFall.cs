/*
 * Gives a timed fire-rate boost. LaunchSkill raises ShotVelocityMutiple by one and starts a
 * looping rage effect. Update ends the boost after 3.5 s, takes the bonus back, and restarts the
 * cooling count, which keeps m_FireLicense false for the next 2 s. The AI uses the skill while
 * chasing or fighting but never while retreating.
 */
using UnityEngine;

public class IntenseFall : Ship
{
    public ParticleSystem m_Rage;
    public AudioSource m_RageAudio;

    private float m_DurationTimeMax = 3.5f;

    private bool m_IsOpen;
    private float m_DurationTimeCount;
    /// <summary>
    /// Starts at the maximum, so firing is allowed from spawn.
    /// </summary>
    private float m_CoolingTimeCount = 2f;
    private float m_CoolingTimeMax = 2;


    protected void Start()
    {
        base.Start();
    }

    protected new void Update()
    {
        base.Update();

        // The check runs before the increment, so firing stays blocked until 2 full seconds after
        // the boost ends.
        if (m_CoolingTimeCount < m_CoolingTimeMax)
        {
            m_FireLicense = false;
        }
        else
        {
            m_FireLicense = true;
        }
        m_CoolingTimeCount += Time.deltaTime;

        if (!m_IsOpen)
        {
            return;
        }

        if (m_IsOpen)
        {
            m_DurationTimeCount += Time.deltaTime;

            if (m_DurationTimeCount > m_DurationTimeMax)
            {
                m_DurationTimeCount = 0;
                m_IsOpen = false;
                var main = m_Rage.main;
                // Turning off looping lets the effect finish its current cycle instead of cutting
                // off.
                main.loop = false;
                ShotVelocityMutiple -= 1;
                m_CoolingTimeCount = 0;
            }
        }
    }


    public override bool LaunchSkill()
    {
        if (base.LaunchSkill() == false)
        {
            return false;
        }
        ShotVelocityMutiple += 1;
        var main = m_Rage.main;
        main.loop = true;
        m_Rage.Play();
        m_IsOpen = true;
        m_RageAudio.Play();
        return true;
    }

    public override void OnChase()
    {
        if(SkillIsReady)
        {
            LaunchSkill();
        }
    }

    public override void OnFight()
    {
        if (SkillIsReady)
        {
            LaunchSkill();
        }
    }

    public override void OnRetreat()
    {
        
    }


}
