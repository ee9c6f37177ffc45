using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Screen marker that follows a world object and shows its distance from the player's current ship.
/// </summary>
public class Tag : MonoBehaviour
{

    public enum Style
    {
        STYEL_DEFUALT,
    }
    public Style m_Style;
    public GameObject m_BindObj;
    public Image m_Icon;
    public Text m_DistanceL;
    public Text m_NameL;
    bool m_Shown = true;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // A destroyed bound object also tests false here, so the marker hides. It hides its images
        // and labels, not itself, so Update still runs and shows it for a new bound object.
        if (!m_BindObj)
        {
            if (m_Shown)
            {
                Show(false);
            }
            return;
        }
        else
        {
            if (!m_Shown)
            {
                Show(true);
            }
        }

        var rectTransform = GetComponent<RectTransform>();

        Vector3 newPos = UtilsUnity.GetPositionInScreen(Camera.main.WorldToScreenPoint(m_BindObj.transform.position), rectTransform.sizeDelta, UtilsUnity.Align.ALIGN_LEFT_TOP);
        var rate = 1.0f;
        var canvas = UtilsUnity.GetCanvas();
        if (canvas && canvas.scaleFactor > 0.0f)
        {
            rate = 1.0f / canvas.scaleFactor;
        }
        // Converts screen pixels to canvas units for anchoredPosition. For example, at scale
        // factor 2, pixel 400 becomes 200.
        newPos *= rate;
        rectTransform.anchoredPosition = newPos;

        var ship = Player.Instance.GetCurrentShip();

        if (m_DistanceL && ship)
        {
            m_DistanceL.text = "距离：" + (ship.transform.position - m_BindObj.transform.position).magnitude.ToString("f2") + "km";
        }
    }

    void Show(bool show)
    {
        m_Shown = show;
        foreach (Graphic graphic in GetComponentsInChildren<Graphic>())
        {
            graphic.enabled = show;
        }
    }
}
