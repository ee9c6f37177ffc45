/*
 * Drives the ship setup screen. When the player switches ship, the selected ship is placed at the
 * born point and handed to Control. The buttons toggle the weapon group panel for that ship and
 * show or hide m_AndroidPanel.
 */
using UnityEngine;

public class ShipConfig : MonoBehaviour
{
    public Control m_Controle;
    public WeaponGroupPanel m_GroupPanel;

    public Ship m_Ship;
    public GameObject m_BornPoint;

    public GameObject m_AndroidPanel;

    void Awake()
    {
        // The listener is added in Awake and removed in OnDestroy, so the event stops calling this
        // object once it is destroyed.
        Player.Instance.onSwitchCurrentShip.AddListener(onCurrentShipSwitched);      
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnDestroy()
    {
        Player.Instance.onSwitchCurrentShip.RemoveListener(onCurrentShipSwitched);
    }

    void onCurrentShipSwitched(Ship currentShip)
    {
        // The position comes from m_BornPoint, but the rotation comes from the ship passed in by
        // the event.
        m_Ship = Player.Instance.placeSelectShip(m_BornPoint.transform.position, currentShip.transform.rotation);
        m_Controle.ControlShp = m_Ship;
    }

    public void onGroupClicked()
    {
        if(null == m_GroupPanel)
        {
            return;
        }

        // The button toggles the panel: an open panel is hidden and cleared, and a closed one is
        // rebuilt for the current m_Ship.
        if(m_GroupPanel.gameObject.activeSelf)
        {
            m_GroupPanel.Hide();
        }
        else
        {
            m_GroupPanel.Show(m_Ship);
        }
    }
    public void onSaveClicked()
    {

    }

    public void OnTestClicked()
    {
        if (m_AndroidPanel)
        {
            m_AndroidPanel.SetActive(true);
        }
    }

    public void OnEditClicked()
    {
        if (m_AndroidPanel)
        {
            m_AndroidPanel.SetActive(false);
        }
    }
}
