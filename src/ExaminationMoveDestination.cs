using UnityEngine;

class ExaminationMoveDestination : MonoBehaviour
{
    public ExaminationMove m_Boss;
	
	void OnTriggerEnter2D (Collider2D collision)
	{
		// Only a running exam is passed: not after it was lost or already passed.
		if (!m_Boss.m_Start) {
			return;
		}

		// With no m_CheckObj set, anything entering the trigger passes the exam.
		if (m_CheckObj == null) {
			m_Boss.OnSucceed ();
			return;
		}

		if (m_CheckObj == collision.gameObject) {
			m_Boss.OnSucceed ();
			return;
		}
	}

    public GameObject m_CheckObj;
}
