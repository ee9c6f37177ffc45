/*
 * Drives a ship whose skill opens two wings, arms two extra weapon slots and raises an extra
 * shield for a timed period. LaunchSkill sets the open flag, grants fire licences and refills the
 * shield. Update then counts the open time and swings the wings toward open or closed. It also
 * scales the shield with the wing angle, and it withdraws the licences and hides the shield once
 * the wings are fully closed again. The chase, fight and retreat hooks each fire the skill
 * whenever it is ready.
 */
using UnityEngine;

public class WeaponSlotStruct
{
    public string m_TypeS;
    public int m_GroupIndex = 1;
    public bool m_IsAutoFire = false;
    public bool m_Firing = false;
    public float m_Angle = 0;
    public float m_CoolingTime = 0;
    public float m_ErrorValue = 0;
    public bool m_HasFireLicense = true;

}
public class FeatureSlotStruct
{
    public string m_TypeS;
    public float m_Value;
    public bool m_Switch = false;
}
public class AmyDonkey : Ship
{
    public WeaponSlot m_AdditionalWeaponSlotLeft;
    public WeaponSlot m_AdditionalWeaponSlotRight;
    public ShildFunction m_AdditionalShild;
    private bool m_IsOpen = false;
    private float m_DurationTimeCount = 0;
    public int m_FixShildEnargyMax = 1800;
    public GameObject WingLeft;
    public GameObject WingRight;
    /// <summary>
    /// Wing angle runs from 50 (closed, the start value) to -50 (open); at 20 degrees a second a
    /// full swing takes 5 seconds.
    /// </summary>
    private float MinAngle = -50;
    private float MaxAngle = 50;
    private float m_WingAngle = 50;
    public float m_DurationTimeMax = 12;
    // Start is called before the first frame update

    protected void Start()
    {

        base.Start();

    }

    // Update is called once per frame
    protected void Update()
    {
        base.Update();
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

            }

        }
        // The rotation uses the previous frame's angle, because the angle is only stepped further
        // below.
        WingLeft.transform.localRotation = Quaternion.AngleAxis(-m_WingAngle, new Vector3(0, 0, 1));
        WingRight.transform.localRotation = Quaternion.AngleAxis(m_WingAngle, new Vector3(0, 0, 1));
        if (m_IsOpen)
        {
            m_WingAngle = Mathf.Clamp(m_WingAngle - Time.deltaTime * 20, MinAngle, MaxAngle);


        }
        else
        {
            m_WingAngle = Mathf.Clamp(m_WingAngle + Time.deltaTime * 20, MinAngle, MaxAngle);
        }
        // Maps the angle to a 0..1 opening fraction: 50 gives 0, 0 gives 0.5 and -50 gives 1, so
        // the fully open shield is scaled to (4, 4, 1).
        float Value = (-m_WingAngle + Mathf.Abs(MinAngle)) / (Mathf.Abs(MinAngle) + MaxAngle);
        m_AdditionalShild.transform.localScale = new Vector3(Value * 4, Value * 4, Value);
        if (m_WingAngle == MaxAngle)
        {
            if (m_AdditionalWeaponSlotLeft)
            {
                m_AdditionalWeaponSlotLeft.m_FireLicense = false;
            }
            if (m_AdditionalWeaponSlotRight)
            {
                m_AdditionalWeaponSlotRight.m_FireLicense = false;
            }
            m_AdditionalShild.gameObject.SetActive(false);
        }
    }
    public override bool LaunchSkill()
    {
        if (!base.LaunchSkill())
        {
            return false;
        }
        m_IsOpen = true;
        m_AdditionalWeaponSlotLeft.m_FireLicense = true;
        m_AdditionalWeaponSlotRight.m_FireLicense = true;
        m_AdditionalShild.gameObject.SetActive(true);
        // Every launch refills the shield's fixed energy to the configured maximum.
        m_AdditionalShild.m_FixedEnargy = m_FixShildEnargyMax;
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
