/*
 * Combat exam that keeps the game paused from Start until OnStart. Each running frame picks at
 * most one outcome: a destroyed target wins, a lost own ship loses, and lasting past m_TimeMax
 * also succeeds. Results are stored in licence slot 2, and the player's drive level may be
 * updated.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 模拟对战考试
/// 
/// </summary>

public class ExaminationRealFight : Examination
{
    protected override void Start()
    {
        
        // A timeScale of 0 stops physics and makes Time.deltaTime zero until OnStart sets it back
        // to 1.
        Time.timeScale = 0;
        base.Start();
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();
    }

    public override void OnStart()
    {
        base.OnStart();
        Time.timeScale = 1;
    }

    public override void OnSucceed()
    {
        base.OnSucceed();
        // A destroyed target earns grade 2. A timeout hides the surviving target and earns at
        // least 1, keeping any earlier 2.
        if (TargetObj == null)
        {
            m_BigSucceedSound.Play();
             Player.Instance.DriveLicenseState[(int)m_DriveLevel, 2] = 2;
        }
        else
        {
            TargetObj.SetActive(false);
            m_SucceedSound.Play();
             if (Player.Instance.DriveLicenseState[(int)m_DriveLevel, 2] == 0)
                Player.Instance.DriveLicenseState[(int)m_DriveLevel, 2] = 1;
        }
        // Stores this exam's level only when its enum value is lower than the saved one.
        if (m_DriveLevel < Player.Instance.m_DriveLevel)
        {
            Player.Instance.m_DriveLevel = m_DriveLevel;
        }
        Player.Instance.save();
    }

    protected override void OnLose()
    {
        base.OnLose();
    }
    protected override void CheckComplete()
    {
        if (!m_Start)
        {
            return;
        }

        // One outcome a frame: a destroyed target wins over the own ship's loss and the time.
        if (TargetObj == null)
        {
            OnSucceed();
        }
        else if (m_Control.ControlShp == null)
        {
            OnLose();
        }
        else if (m_TimeCount > m_TimeMax)
        {
            m_TimeCountL.color = new Vector4(0.2f, 1f, 0.2f, 1f);
            m_Start = false;
            OnSucceed();
        }

    }

}
