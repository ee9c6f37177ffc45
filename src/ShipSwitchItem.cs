/*
 * Shows one row in the ship list. The Ship setter fills in the name and preview and shows the
 * cutting button only for a Stone. Start marks ships that fail the license check, and the buttons
 * select the ship by Index, open the description panel or cut a stone. ShipSwitchPanel sets Ship,
 * Index and m_Panel right after instantiating, before Start runs.
 */
using UnityEngine;
using UnityEngine.UI;


public class ShipSwitchItem : MonoBehaviour
{
    public Text m_Name2;
    public Image m_Perview;
    public Button m_Select;
    public Button m_StoneCutting;
    public Text m_SelectText;
    public ShipSwitchPanel m_Panel;
    public int Index;

    public ShipDescriptionPanel m_ShipDescriptionPanel;

    [SerializeField]
    private Ship m_Ship;
    public Ship Ship
    {
        get
        {
            return m_Ship;
        }
        set
        {
            // The button is hidden first so that it stays hidden for a non-Stone. The value must
            // not be null, because it is dereferenced next.
            m_StoneCutting.gameObject.SetActive(false);
            m_Ship = value;
            m_Name2.text = m_Ship.m_ShipStruct.m_Name;
            m_Perview.sprite = m_Ship.GetComponent<SpriteRenderer>().sprite;
            if(m_Ship as Stone)
            {
                m_StoneCutting.gameObject.SetActive(true);
            }
        }
    }


    void Start()
    {
        // This is the same test as in onSelectedClicked. With m_DriveLevel 3 and m_LicenseLevel 2,
        // the text turns red and selection is refused; with both at 2, selection is allowed.
        if(Player.Instance.m_DriveLevel > m_Ship.m_ShipStruct.m_LicenseLevel)
        {
            m_SelectText.color = new Vector4(1.0f, 0.0f, 0.0f, 1.0f);
            m_SelectText.text = "需要"+ m_Ship.m_ShipStruct.m_LicenseLevel + "级许可证";
        }
        m_Select.onClick.AddListener(onSelectedClicked);
        m_StoneCutting.onClick.AddListener(OnStoneCutting);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void onSelectedClicked()
    {
        if (Player.Instance.m_DriveLevel > m_Ship.m_ShipStruct.m_LicenseLevel)
        {
            MessageShow.Instance.Messaage("你的驾照等级不够，也许你应该去驾驶学院看看！");
            return;
        }
        m_Panel.m_ShipSwitcherExpandB.SetActive(true);
        m_Panel.m_ShipSwitcherReduceB.SetActive(false);
        m_Panel.gameObject.SetActive(false);
        // Index is the ship's position in Player.Instance.m_Ships, as set by ShipSwitchPanel.
        Player.Instance.SelectShip = Index;
    }

    public void OnPerviewClicked()
    {
        if(m_ShipDescriptionPanel)
        {
            m_ShipDescriptionPanel.gameObject.SetActive(true);
            m_ShipDescriptionPanel.Ship = m_Ship;
            m_ShipDescriptionPanel.GetComponent<RectTransform>().position = UtilsUnity.GetPositionInScreen(Input.mousePosition, m_ShipDescriptionPanel.GetComponent<RectTransform>().sizeDelta, UtilsUnity.Align.ALIGN_RIGHT_BOTTOM);

        }
    }

    public void OnStoneCutting()
    {
       var stone = m_Ship as Stone;
       if(stone)
        {
            // If the stone being cut is the current ship, the selection is cleared before cutting.
            if(Player.Instance.GetCurrentShip() == m_Ship)
            {
                Player.Instance.SelectShip = -1;
            }
            stone.StoneCutting();
            Destroy(gameObject);
            m_Panel.Ding();
        }
    }
}
