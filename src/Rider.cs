/*
 * A speed burst: LaunchSkill adds m_VelocityIncrement and m_RotationIncrement to the ship's
 * multipliers and plays the trail effect. For m_DurationTimeMax seconds, Update forces forward
 * movement and moveBack is ignored. After that the same increments are subtracted.
 */
using UnityEngine;

public class Rider : Ship
{

    public ParticleSystem m_AddtionalFireTell;
    public float m_DurationTimeMax = 5f;
    private bool m_IsOpen;
    private float m_DurationTimeCount;
    public float m_VelocityIncrement = 4.3f;
    /// <summary>
    /// This is negative, so turning slows by 0.6 during the burst.
    /// </summary>
    private float m_RotationIncrement = -0.6f;

    protected new void Update()
    {
        base.Update();

        if (!m_IsOpen)
        {
            return;
        }

        if (m_IsOpen)
        {
            moveForward();

            m_DurationTimeCount += Time.deltaTime;

            if (m_DurationTimeCount > m_DurationTimeMax)
            {
                m_DurationTimeCount = 0;
                m_IsOpen = false;
                // Subtracting the same values that LaunchSkill added brings the multipliers back.
                VelocityMutiple -= m_VelocityIncrement;
                RotationMutiple -= m_RotationIncrement;
                m_AddtionalFireTell.Stop();
            }
        }
    }

    public override void moveBack()
    {
        if (!m_IsOpen)
            base.moveBack();
    }

    public override bool LaunchSkill()
    {
        if (base.LaunchSkill() == false)
        {
            return false;
        }
        m_IsOpen = true;
        VelocityMutiple += m_VelocityIncrement;
        RotationMutiple += m_RotationIncrement;
        m_AddtionalFireTell.Play();
        return true;
    }



}
