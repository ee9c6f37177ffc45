/*
 * Shooting exam graded in licence slot 1. A destroyed target succeeds, with grade 2 if time is
 * below m_TimeBigSucceedMax and otherwise at least 1; losing the own ship or passing m_TimeMax
 * fails.
 */
using UnityEngine;
using UnityEngine.UI;
public class ExaminationShot : Examination
{
	protected override void Start ()
	{
		base.Start ();
	}
	
	// Update is called once per frame
	protected override void Update ()
	{
		base.Update ();
	}

	public override void OnSucceed ()
	{
		base.OnSucceed ();
		if (m_TimeCount < m_TimeBigSucceedMax) {
			m_BigSucceedSound.Play ();
			Player.Instance.DriveLicenseState [(int)m_DriveLevel, 1] = 2;
		} else {
			m_SucceedSound.Play ();
			if (Player.Instance.DriveLicenseState [(int)m_DriveLevel, 1] == 0)
				Player.Instance.DriveLicenseState [(int)m_DriveLevel, 1] = 1;
		}
			
		Player.Instance.save ();
	}

	protected override void OnLose ()
	{
		base.OnLose ();
	}


	protected override void CheckComplete ()
	{
		if (!m_Start) {
			return;
		}
		if (TargetObj == null) {
			OnSucceed ();
		}
		if (m_Control.ControlShp == null) {
			OnLose ();
		}
		// Clearing m_Start stops the clock and makes later CheckComplete calls return early.
		if (m_TimeCount > m_TimeMax) {
			m_TimeCountL.color = new Vector4 (1f, 0f, 0f, 1f);
			m_Start = false;
			OnLose ();
		}

	}
}
