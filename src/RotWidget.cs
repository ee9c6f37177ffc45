/*
 * Turns a rotation slider into turning input while it is held. It passes the slider value to
 * AndroidControlePanel.OnRotChanged every frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

class RotWidget : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    bool m_IsFoucs = false;
    public Slider m_Slider;
    public AndroidControlePanel m_AndroidPanel;
    void Awake()
    {
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if(m_Slider)
        {
            // When released, the slider snaps back to 0 each frame; the panel ignores values under
            // 0.01 in size, so no turning is sent then.
            if (!m_IsFoucs)
                m_Slider.value = 0;
            m_AndroidPanel.OnRotChanged(m_Slider.value);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        m_IsFoucs = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        m_IsFoucs = false;
    }
}
