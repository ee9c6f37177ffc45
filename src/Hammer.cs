/*
 * Drives a ship whose skill is a short lunge. LaunchSkill spins and pushes the ship, starts a
 * thruster effect and plays a sound. Update then keeps calling moveForward for half a second
 * before stopping the effect.
 */
using UnityEngine;

public class Hammer : Ship
{
    private bool m_IsOpen = false;
    public ParticleSystem m_AddtionalFireTell;
    private float m_DurationTimeCount;
    public float m_DurationTimeMax = 0.5f;
    public Ship HammerHead;
    public float m_Torque = 1500;
    // Start is called before the first frame update
    void Start()
    {

        base.Start();
        // The head deals double collision damage for the ship's whole life, not only during the
        // lunge.
        HammerHead.CollisionDamageMutiple = 2;
    }

    // Update is called once per frame
    protected void Update()
    {
        base.Update();
        if (!m_IsOpen)
        {
            return;
        }

        moveForward();



        m_DurationTimeCount += Time.deltaTime;
        if (m_DurationTimeCount > m_DurationTimeMax)
        {
            m_DurationTimeCount = 0;
            m_IsOpen = false;
            m_AddtionalFireTell.Stop();
        }


    }
    public override bool LaunchSkill()
    {
        if (!base.LaunchSkill())
        {
            return false;
        }
        m_IsOpen = true;
        m_AddtionalFireTell.Play();
        // The same value sets the opposite-signed torque and the push along the ship's up axis.
        AddTorque(-m_Torque);
        AddForce(this.transform.up, m_Torque);
        SoundsPool.get().PlaySound("Perfabs/Audio/PuShi", transform.position, 90);
        return true;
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
        if (SkillIsReady)
        {
            LaunchSkill();
        }
    }
}
