/*
 * Drives a ship whose skill toggles an extra gun that slides out along local y, trading
 * side-movement and turning for firepower. LaunchSkill flips the open state and adjusts the
 * multipliers. Update slides the gun between 0 and 0.6 at 0.6 units a second and withdraws its
 * fire licence while it rests fully in.
 */
using UnityEngine;

public class Cat : Ship
{
    private bool m_IsOpen = false;
    public GameObject m_BigBaby;
    private float m_BigBabyCurPos = 0;
    private float m_SideMoveIncrement = -0.8f;
    private float m_RotationIncrement = -0.85f;
    // Start is called before the first frame update

    protected void Start()
    {

        base.Start();
    }

    // Update is called once per frame
    protected void Update()
    {
        base.Update();
        Vector3 pos = m_BigBaby.transform.localPosition;
        pos.y = m_BigBabyCurPos;
        m_BigBaby.transform.localPosition = pos;
        if (m_IsOpen)
        {
            m_BigBabyCurPos = Mathf.Clamp(m_BigBabyCurPos + Time.deltaTime * 0.6f, 0, 0.6f);
        }
        else
        {
            m_BigBabyCurPos = Mathf.Clamp(m_BigBabyCurPos - Time.deltaTime * 0.6f, 0, 0.6f);
        }
        if (m_BigBabyCurPos <= 0)
        {
            m_BigBaby.GetComponent<WeaponSlot>().m_FireLicense = false;
        }
    }
    public override bool LaunchSkill()
    {
        if (!base.LaunchSkill())
        {
            return false;
        }
        m_IsOpen = !m_IsOpen;
        if (m_IsOpen)
        {
            m_BigBaby.GetComponent<WeaponSlot>().m_FireLicense = true;
            // Closing subtracts the same amounts, so the multipliers return to their prior values:
            // a side multiplier of 1 becomes 0.2 while open and 1 again after.
            SideMoveMutiple += m_SideMoveIncrement;
            RotationMutiple += m_RotationIncrement;
        }
        else
        {
            SideMoveMutiple -= m_SideMoveIncrement;
            RotationMutiple -= m_RotationIncrement;
        }
        return true;
    }
    public override void OnChase()
    {
        // Chase and fight only open the gun; retreat only closes it.
        if (!m_IsOpen && SkillIsReady)
        {
            LaunchSkill();
        }
    }

    public override void OnFight()
    {
        if (!m_IsOpen && SkillIsReady)
        {
            LaunchSkill();
        }

    }

    public override void OnRetreat()
    {
        if (m_IsOpen && SkillIsReady)
        {
            LaunchSkill();
        }
    }
}
