/*
 * Handles mouse and keyboard input for a weapon switch panel in editor mode. A left click that is
 * not over UI first hides the panel, unless its description panel is open. It then looks for a
 * WeaponSlot under the cursor on layer 10. If it finds one, it loads that slot into the panel and
 * shows it again. Escape closes the description panel first, or the whole panel if no description
 * is open. setEnabled switches this component and the tip object together.
 */
using UnityEngine;
using mConfig;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class EditorMode : MonoBehaviour
{
    public WeaponSwitchPanel m_WeaponSwitcher;
    public GameObject m_Tip;
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (!UtilsUnity.IsOnUI(Input.mousePosition))
            {
                // Hiding happens before the raycast, so clicking a different slot hides the panel
                // and then shows it again with the new slot's items.
                if (!EventSystem.current.IsPointerOverGameObject() && m_WeaponSwitcher != null && !m_WeaponSwitcher.m_WeaponDescriptionPanel.activeSelf)
                {
                    m_WeaponSwitcher.SetHidden(true);
                }
                int mask = (1 << 10); // 武器栏layer

                // A zero direction makes this a point test at the cursor's world position, and the
                // mask limits hits to layer 10.
                RaycastHit2D hit = Physics2D.Raycast((Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero, 100000, mask);
                if (hit.collider != null)
                {
                    WeaponSlot weaponSlot = hit.collider.gameObject.GetComponent<WeaponSlot>();
                    if (weaponSlot && m_WeaponSwitcher != null)
                    {
                        m_WeaponSwitcher.updateItemList(weaponSlot);
                        m_WeaponSwitcher.SetHidden(false);
                    }
                }
            }
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (m_WeaponSwitcher.m_WeaponDescriptionPanel.activeSelf)
            {
                m_WeaponSwitcher.m_WeaponDescriptionPanel.SetActive(false);
            }
            else
            {
                m_WeaponSwitcher.gameObject.SetActive(false);
            }
        }
    }

    public void setEnabled(bool value)
    {
        enabled = value;
        if (m_Tip)
        {
            // Reads the property just assigned, so the tip is shown exactly when input handling is
            // on.
            m_Tip.SetActive(enabled);
        }
    }

}
