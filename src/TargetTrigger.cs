using UnityEngine;
using UnityEngine.UI;
public class TargetTrigger : MonoBehaviour
{
	// Use this for initialization
	public GameObject m_CheckTarget;
	public Text m_Text;

	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Turns the label red once the watched object has been destroyed.
		if (m_CheckTarget == null) {
			m_Text.color = new Vector4 (1, 0, 0, 1);
		}
	}
}
