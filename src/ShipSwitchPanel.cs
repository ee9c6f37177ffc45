/*
 * Builds one ShipSwitchItem for each entry in Player.Instance.m_Ships and gives each its index,
 * this panel and the shared description panel. Clicks or touches outside the UI close that
 * description panel, and items call Ding to play the sound.
 */
using UnityEngine;

public class ShipSwitchPanel : MonoBehaviour
{
    public GameObject m_ShipSwitcher;
    public GameObject m_ShipSwitcheItem;
    public GameObject m_ShipSwitcherExpandB;
    public GameObject m_ShipSwitcherReduceB;
    public AudioSource m_DingSound;
    public ShipDescriptionPanel m_ShipDescriptionPanel;

    // Start is called before the first frame update
    void Start()
    {
        for(int i = 0; i < Player.Instance.m_Ships.Count; ++i)
        {
            var ship = Player.Instance.m_Ships[i];
            var item = Instantiate(m_ShipSwitcheItem);
            item.transform.SetParent(m_ShipSwitcher.transform);
            item.transform.localScale = new Vector3(1,1,1);
            var switchItem = item.GetComponent<ShipSwitchItem>();
            switchItem.Ship = ship;
            switchItem.Index = i;
            switchItem.m_Panel = this;
            switchItem.m_ShipDescriptionPanel = m_ShipDescriptionPanel;
        }
        // SelectShip is reassigned its own value only after every item exists.
        Player.Instance.SelectShip = Player.Instance.SelectShip;
    }

    // Update is called once per frame
    void Update()
    {
        if(!UtilsUnity.IsOnUI(Input.mousePosition))
        {
            // Outside the UI, the panel closes on a left mouse press or on two or more touches,
            // since touchCount must exceed 1.
            if(Input.touchCount > 1 || Input.GetMouseButtonDown(0))
            {
                m_ShipDescriptionPanel.gameObject.SetActive(false);
            }    
        }
    }

    public void Ding()
    {
        m_DingSound.Play();
    }
}
