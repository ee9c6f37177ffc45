/*
 * Debounces collisions for a move exam: a contact reports one collision to m_Boss, and further
 * contacts are ignored until more than 1.5 seconds have passed.
 */
using UnityEngine;

/// <summary>
/// 检测物体是否碰撞
/// 
/// </summary>
class ExaminationMoveField : MonoBehaviour
{
    //碰撞物体停止检测时间
    public ExaminationMove m_Boss;
    private float m_CollisionIntervalCount;
    private float m_CollisionIntervalMax = 1.5f;
    private bool m_IsEnabled = true;
    // Update is called once per frame
    void Update()
    {
        if (!m_IsEnabled)
        {
            m_CollisionIntervalCount += Time.deltaTime;

            if (m_CollisionIntervalCount > m_CollisionIntervalMax)
            {
                m_IsEnabled = true;

                m_CollisionIntervalCount = 0;
            }
        }
    }

	void OnCollisionEnter2D(Collision2D collision)
	{
		if (m_IsEnabled) {
			m_Boss.OnCollision ();
		}

		// Set even when already disabled; this does not restart the running interval, because the
		// counter is reset only on re-enabling.
		m_IsEnabled = false;
	}
}
