/*
 * Shows the cooldown of the current ship's skill. The mask height shrinks as the cooldown ends,
 * and a sound plays when the skill becomes ready.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillIcon : MonoBehaviour
{
    public Image Perview;
    public GameObject CoolingMask;

    public AudioSource m_CoolCompleteAudio;

    public Control m_Controle;

    bool m_IsReady = true;

    Ship m_Ship;

    private void Awake()
    {
        // The icon follows whatever ship Control switches to; until the first change it shows
        // nothing.
        m_Controle.OnControleShipChanged.AddListener(OnControleShipChanged);
    }

    void Start()
    {
    }

    void OnControleShipChanged(Ship ship)
    {
        m_Ship = ship;
    }
    // Update is called once per frame
    void Update()
    {
        if (null == m_Ship)
            return;

        // Cooldown count over maximum, clamped to 0..1, is subtracted from 1. For example, 3 of 10
        // gives 0.7, so the mask is 70 % of the icon's height.
        float scale = 1 - Mathf.Clamp(m_Ship.SkillCoolingTimeCount / m_Ship.SkillCoolingTimeMax,0,1);

        Vector2 cooldownMaskSize = CoolingMask.GetComponent<RectTransform>().sizeDelta;
        cooldownMaskSize.y = GetComponent<RectTransform>().sizeDelta.y * scale;
        CoolingMask.GetComponent<RectTransform>().sizeDelta = cooldownMaskSize;

        // The sound plays only when scale becomes 0 after a frame where it was not. Because
        // m_IsReady starts true, a skill that is already ready makes no sound.
        if (scale == 0)
        {
            if (!m_IsReady)
            {
                m_IsReady = true;
                m_CoolCompleteAudio.Play();
            }
        }
        else
            m_IsReady = false;
    }
}
