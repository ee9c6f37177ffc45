/*
 * Driving exam. The run fails when time passes m_TimeMax, when the protected object is destroyed,
 * or when collisions reported through OnCollision reach m_CollisionCountMax. OnSucceed grades
 * licence slot 0: 2 for a fast, low-collision run, otherwise at least 1.
 */
using UnityEngine;
using UnityEngine.UI;
public class ExaminationMove : Examination
{
	public GameObject m_ExaminationPlace;
	public GameObject m_Destination;
    public GameObject m_ProtectedObject;
    public Text m_CollisionCountL;
    public int m_CollisionCountMax = 3;
    public int m_CollisionCountBigSucceedMax;
  
   
 
	// Use this for initialization
    int m_CollisionCount=0;
	protected override void Start ()
	{
		base.Start ();
        m_CollisionCountL.text = m_CollisionCount + "/" + m_CollisionCountMax;
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();
    }

    protected override void CheckComplete()
    {
        base.CheckComplete();

        if (!m_Start)
        {
            return;
        }


        // Runs after the base checks, which already handle TargetObj and the own ship. With a
        // maximum of 3, the third collision fails the exam.
        if (m_TimeCount > m_TimeMax||m_ProtectedObject==null || m_CollisionCount>=m_CollisionCountMax)
        {
            OnLose();
            
        }
    }

    protected override void OnLose()
    {
       
        m_CollisionCountL.color = new Vector4(1, 0, 0, 1);
        m_Start = false;
        base.OnLose();
      
    }
    public void OnCollision()
    {
        m_CollisionCount++;

        m_CollisionCountL.text = m_CollisionCount + "/" + m_CollisionCountMax;
        m_WarningSound.Stop();
        m_WarningSound.Play();
        //play alert dong    

    }
	public override void OnSucceed ()
	{
		base.OnSucceed ();
        // Time must be strictly below the bound and collisions at most the bound: time 20 against
        // 25 with 1 collision against 1 gives grade 2. The else branch only lifts a 0 to 1, so an
        // earlier 2 is kept.
        if (m_TimeCount < m_TimeBigSucceedMax && m_CollisionCount <=m_CollisionCountBigSucceedMax)
        {
            m_BigSucceedSound.Play();
            Player.Instance.DriveLicenseState[(int)m_DriveLevel, 0] = 2;
        }
        else
        {
            m_SucceedSound.Play();
            if (Player.Instance.DriveLicenseState[(int)m_DriveLevel, 0] == 0)
                Player.Instance.DriveLicenseState[(int)m_DriveLevel, 0] = 1;
        }

        Player.Instance.save();
    }
	

}
