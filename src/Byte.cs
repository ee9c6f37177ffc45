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
    // The speed multiplier from before the rage (a pilot's trait adds to it): the spurt scales it
    // and the rage's end restores it.
    private float m_BaseVelocityMutiple = 1;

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
                // cutting it off. The speed multiplier returns to its value before the rage, the shot
                // multiplier to 1.
                m_DurationTimeCount = 0;
                m_IsOpen = false;
                var main = m_Rage.main;
                main.loop = false;
                VelocityMutiple = m_BaseVelocityMutiple;
                ShotVelocityMutiple = 1;
            }
        }
        // For the first 0.06 seconds after launch the ship spurts at 30 times its speed, then
        // drops back. This overwrites VelocityMutiple every frame while the rage lasts.
        if (m_SpurtTimeCount < (m_SpurtTimeMax))
        {
            VelocityMutiple = m_BaseVelocityMutiple * 30;
        }
        else
        {
            VelocityMutiple = m_BaseVelocityMutiple;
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
        m_BaseVelocityMutiple = VelocityMutiple;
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
