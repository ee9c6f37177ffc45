/*
 * Shared base for shop and sell entries that shows a description panel after the pointer is held
 * on the entry for over a second, or at once on a click. Update runs the hold timer, closes the
 * panel when a click lands outside the UI, and restarts the timer on any scroll. Subclasses
 * override the buy action and the panel display to fill the panel with their own content after the
 * base has placed and shown it.
 */
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine;

public class CommodityBase : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// Optional panel; both show and hide do nothing while it is null.
    /// </summary>
    public GameObject m_DescriptionPanel = null;

    /// <summary>
    /// Identifier of this entry within its shop, used by subclasses when recording purchases.
    /// </summary>
    public int m_CommodityID = -1;


    /// <summary>
    /// Set on pointer down and cleared on pointer up or once the panel has been shown, so the panel
    /// opens once per hold.
    /// </summary>
    protected bool m_IsHover = false;
    private float m_HoverTimeCount = 0.0f;
    // Start is called before the first frame update
    protected void Start()
    {

    }

    protected virtual void Update()
    {
        
        
        // Timing only counts while the flag is set; any frame without it resets the count to zero.
        if (m_IsHover)
        {
            m_HoverTimeCount += Time.deltaTime;
            
            // Needs a hold of more than one second; clearing the flag then keeps it from reopening
            // every frame.
            if (m_HoverTimeCount > 1.0f)
            {
                showDescritionPanel();
                m_IsHover = false;
            }

        }
        else
        {
            m_HoverTimeCount = 0;
        }

        // 如果触屏点击了其他地方，则关掉描述面板
        if (UtilsUnity.IsOnUI(Input.mousePosition) == false)
        {
            // Outside the UI, a fresh left click or more than one touch closes the panel and stops
            // timing.
            if (Input.touchCount > 1 || Input.GetMouseButtonDown(0) == true)
            {
                hideDescriptionPanel();
                m_IsHover = false;
                m_HoverTimeCount = 0;
            }
        }

        //### 预防超级悬浮，当产生一次滚轮，就重置计时
        if(Input.mouseScrollDelta != new Vector2(0,0))
        {
            // Scrolling while held restarts the count, so the panel does not open while the list
            // is being scrolled.
            m_HoverTimeCount = 0;
        }

    }

    /// <summary>
    /// Empty here; shop subclasses replace it with their purchase logic.
    /// </summary>
    public virtual void onBuyClicked()
    {

    }


   


    //描述悬浮面板
    public void OnPointerEnter(PointerEventData eventData)
    {
    }

    public void OnPointerExit(PointerEventData eventData)
    {
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Pressing closes any open panel first, then starts a new hold.
        hideDescriptionPanel();
        m_HoverTimeCount = 0;
        m_IsHover = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        m_IsHover = false;
    }

    protected virtual void showDescritionPanel()
    {
        if(m_DescriptionPanel == null)
        {
            return;
        }

        // 描述面板设置预放置在屏幕中的位置
        m_DescriptionPanel.GetComponent<RectTransform>().position = UtilsUnity.GetPositionInScreen(Input.mousePosition, m_DescriptionPanel.GetComponent<RectTransform>().sizeDelta, UtilsUnity.Align.ALIGN_RIGHT_BOTTOM);
        m_DescriptionPanel.SetActive(true);
    }

    protected virtual void hideDescriptionPanel()
    {
        if (m_DescriptionPanel == null)
        {
            return;
        }
        // Only deactivates when the panel is currently active.
        if (m_DescriptionPanel && m_DescriptionPanel.activeSelf) m_DescriptionPanel.SetActive(false);
    }

    // 单击
    public void OnPointerClick(PointerEventData eventData)
    {
        // A click opens the panel immediately, without the one-second hold.
        showDescritionPanel();
    }

}
