using UnityEngine;

public class Byte : Ship
{
    public ParticleSystem m_Rage;
    private bool m_IsOpen = false;
    private float m_DurationTimeCount = 0;
    private float m_DurationTimeMax = 6.5f;
    public AudioSource m_RageAudio;
    private float m_SpurtTimeCount = 0;
    private float m_SpurtTimeMax = 0.06f;

    // Start is called before the first frame update

    protected void Start()
    {

        base.Start();
    }

    // Update is called once per frame
    protected void Update()
    {
        base.Update();
        if (!m_IsOpen)
        {
            return;
        }
        if (m_IsOpen)
        {
            m_DurationTimeCount += Time.deltaTime;
            if (m_DurationTimeCount > m_DurationTimeMax)
            {
                // Turning looping off lets the particle effect finish its current cycle instead of
                // cutting it off. Both multipliers return to 1.
                m_DurationTimeCount = 0;
                m_IsOpen = false;
                var main = m_Rage.main;
                main.loop = false;
                VelocityMutiple = 1;
                ShotVelocityMutiple = 1;
            }
        }
        // For the first 0.06 seconds after launch the ship spurts at 30 times normal speed, then
        // drops back to 1. This overwrites VelocityMutiple every frame while the rage lasts.
        if (m_SpurtTimeCount < (m_SpurtTimeMax))
        {
            VelocityMutiple = 30;
        }
        else
        {
            VelocityMutiple = 1;
        }
        m_SpurtTimeCount += Time.deltaTime;

    }
    public override bool LaunchSkill()
    {
        if (!base.LaunchSkill())
        {
            return false;
        }
        // Shots fly 1.65 times faster for the 6.5-second rage.
        ShotVelocityMutiple = 1.65f;
        var main = m_Rage.main;
        main.loop = true;
        m_Rage.Play();
        m_IsOpen = true;
        m_SpurtTimeCount = 0;
        m_RageAudio.Play();
        return true;
    }
    public override void OnChase()
    {
        if (SkillIsReady)
        {
            LaunchSkill();
        }
    }

    public override void OnFight()
    {

    }

    public override void OnRetreat()
    {
        if (SkillIsReady)
        {
            LaunchSkill();
        }
    }
}
