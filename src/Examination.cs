/*
 * Base for timed licence exams. From Start until OnStart, ship control and the on-screen control
 * panel stay disabled; OnStart sets m_Start, which lets Update advance the clock, and starts the
 * tick sound. Succeeding or losing clears m_Start, disables control and stops the tick.
 */
using UnityEngine;

public class Examination : Level
{
    public AudioSource m_StopSound;
    public AudioSource m_SucceedSound;
    public AudioSource m_BigSucceedSound;
    public AudioSource m_Tick;
    // Use this for initialization

    public UnityEngine.UI.Text m_TimeCountL;
    /// <summary>
    /// Used by subclasses as the first index into Player.Instance.DriveLicenseState.
    /// </summary>
    public Driver.DriveLevel m_DriveLevel;
    
    protected override void Start()
    {
        base.Start();

        m_Control.enabled = false;
        m_Control.m_AndroidControlePanel.SetActive(false);
   
    }
    public bool m_Start;

    public float m_TimeMax = 30;
    public float m_TimeBigSucceedMax;

    protected float m_TimeCount;
    // Update is called once per frame
    protected override void Update()
    {
        base.Update();

        // Before OnStart and after an outcome the clock is frozen, so subclasses that compare
        // m_TimeCount see a fixed value.
        if (!m_Start)
        {
            return;
        }
        m_TimeCountL.text = (System.Convert.ToDouble(m_TimeCount).ToString("0.00") + "/" + m_TimeMax);


        m_TimeCount += Time.deltaTime;


       
    }

    public virtual void OnStart()
    {
        m_Start = true;
        m_Control.enabled = true;
        m_StartSound.Stop();
        m_Tick.Play();
        m_Control.m_AndroidControlePanel.SetActive(true);

    }

    public override void OnSucceed()
    {
        base.OnSucceed();
        m_Start = false;
        m_Control.enabled = false;
        m_Tick.Stop();
      
    }

    protected override void OnLose()
    {
        base.OnLose();
        m_Start = false;
        m_Control.enabled = false;
        m_WarningSound.Play();
        m_StopSound.Play();
        m_Tick.Stop(); 

    }



}
