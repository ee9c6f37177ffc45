/*
 * Drives a ship whose skill, for a set time, unfolds two wings, lights four extra engines, arms
 * two extra weapon slots and raises the speed multiplier. LaunchSkill applies all of these at
 * once. Update counts the open time and turns the wings between 0 and 90 degrees. When the wings
 * are fully folded, it switches the engines off and withdraws the licences.
 */
using UnityEngine;
public class First : Ship
{
    private bool m_IsOpen = false;
    private float m_WingAngle = 0;
    private float m_DurationTimeCount = 0;
    public float m_DurationTimeMax = 12;
    private float m_VelocityIncrement = 1.3f;
    public GameObject m_AdditionalWeaponSlotLeft;
    public GameObject m_AdditionalWeaponSlotRight;
    public GameObject AdditionalEngine1;
    public GameObject AdditionalEngine2;
    public GameObject AdditionalEngine3;
    public GameObject AdditionalEngine4;
    public GameObject WingLeft;
    public GameObject WingRight;
    // Start is called before the first frame update

    protected void Start()
    {

        base.Start();
    }

    // Update is called once per frame
    protected void Update()
    {
        base.Update();
        // Skips all wing work while the ship is closed with its wings at rest.
        if (!m_IsOpen && m_WingAngle == 0)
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
                // Takes back exactly the 1.3 added at launch, so the speed multiplier ends where
                // it was.
                VelocityMutiple -= m_VelocityIncrement;
            }
        }
        WingLeft.transform.localRotation = Quaternion.AngleAxis(-m_WingAngle, new Vector3(0, 0, 1));
        WingRight.transform.localRotation = Quaternion.AngleAxis(m_WingAngle, new Vector3(0, 0, 1));
        if (m_IsOpen)
        {
            // At 90 degrees a second the wings take one second to open fully or to fold.
            m_WingAngle = Mathf.Clamp(m_WingAngle + Time.deltaTime * 90, 0, 90);

        }
        else
        {
            m_WingAngle = Mathf.Clamp(m_WingAngle - Time.deltaTime * 90, 0, 90);
        }
        if (m_WingAngle == 0)
        {
            AdditionalEngine1.SetActive(false);
            AdditionalEngine2.SetActive(false);
            AdditionalEngine3.SetActive(false);
            AdditionalEngine4.SetActive(false);
            m_AdditionalWeaponSlotLeft.GetComponent<WeaponSlot>().m_FireLicense = false;
            m_AdditionalWeaponSlotRight.GetComponent<WeaponSlot>().m_FireLicense = false;
        }

    }
    /// <summary>
    /// Returns false without changing anything when the base class refuses the launch.
    /// </summary>
    public override bool LaunchSkill()
    {
        if (!base.LaunchSkill())
        {
            return false;
        }
        m_IsOpen = true;
        VelocityMutiple += m_VelocityIncrement;
        AdditionalEngine1.SetActive(true);
        AdditionalEngine2.SetActive(true);
        AdditionalEngine3.SetActive(true);
        AdditionalEngine4.SetActive(true);
        m_AdditionalWeaponSlotLeft.GetComponent<WeaponSlot>().m_FireLicense = true;
        m_AdditionalWeaponSlotRight.GetComponent<WeaponSlot>().m_FireLicense = true;
        return true;
    }
    public override void OnChase()
    {
        if (SkillIsReady)
        {
            LaunchSkill();
        }
    }

    /// <summary>
    /// Fight is empty, so the skill is launched only while chasing or retreating.
    /// </summary>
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
