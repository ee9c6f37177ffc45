/*
 * Shows the weapon groups and status bars for the ship that Control is currently driving. When
 * Control reports a new ship, the Ship setter clears the old slot icons and makes one icon per
 * weapon slot. Each icon goes under the group object for its slot's weapon group, and only groups
 * that receive icons are shown. Each frame, Update scales the structure and electric bars to the
 * ship's current-to-maximum ratios.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FightPanel : MonoBehaviour
{

    public GameObject m_Group1;
    public GameObject m_Group2;
    public GameObject m_Group3;
    public GameObject m_Group4;
    public GameObject m_MotherShipUI;
    public Control m_Controle;
    public Image m_StructLine;
    public Image m_ElectricLine;
    public GameObject m_WeaponSlotIconPerfab;


    /// <summary>
    /// Holds groups 1 to 4 in order, so group number n sits at index n - 1.
    /// </summary>
    List<GameObject> m_Groups = new List<GameObject>();


    Ship m_Ship;

    public Ship Ship
    {
        get { return m_Ship;  }
        set {
                m_Ship = value;
                // A null ship is stored but returns before Clear, so the previous icons and group
                // visibility stay on screen.
                if (!m_Ship)
                    return;
                Clear();
                foreach (WeaponSlot slot in m_Ship.m_WeaponSlots)
                {
                    GameObject obj = Instantiate(m_WeaponSlotIconPerfab);
                    obj.GetComponent<WeaponSlotIcon>().Slot = slot;
                    // Weapon groups count from 1, so group 2 gives index 1 and the icon goes under
                    // m_Group2.
                    int index = slot.WeaponGroup - 1;
                    // A group is shown only when at least one slot belongs to it; a slot outside
                    // groups 1 to 4 gets no place.
                    if (index >= 0 && index < 4)
                    {
                        m_Groups[index].SetActive(true);
                        obj.transform.SetParent(m_Groups[index].transform);
                        obj.transform.localScale = new Vector3(1, 1, 1);
                    }
                }

                // The mothership-only UI shows only when the ship is a MotherShip.
                if ((m_Ship as MotherShip) != null)
                    m_MotherShipUI.SetActive(true);
                else
                    m_MotherShipUI.SetActive(false);
           }
    }

    private void Awake()
    {
        m_Groups.Add(m_Group1);
        m_Groups.Add(m_Group2);
        m_Groups.Add(m_Group3);
        m_Groups.Add(m_Group4);
        Clear();

        // From here on, every ship change in Control runs through the Ship setter.
        m_Controle.OnControleShipChanged.AddListener(OnControleShipChanged);
    }

    void OnControleShipChanged(Ship ship)
    {
        Ship = ship;
    }

    // Update is called once per frame
    void Update()
    {
        if (!m_Ship)
        {
            return;
        }
        // Each bar's x scale is current over maximum. For example, 50 structure of 200 gives 0.25.
        float structLineScale = m_Ship.m_ShipStruct.StructurePoint / m_Ship.m_ShipStruct.StructurePointMax;
        float ElectricLineScale = m_Ship.m_ShipStruct.Electric / m_Ship.m_ShipStruct.m_ElectricMax;

        m_StructLine.transform.localScale = new Vector3(structLineScale, 1, 1);
        m_ElectricLine.transform.localScale = new Vector3(ElectricLineScale, 1, 1);
    }

    public void OnPullHook()
    {
    }

    void Clear()
    {
        for (int groupIndex = 0; groupIndex < m_Groups.Count; groupIndex++)
        {
            // Destroy takes effect at the end of the frame, so childCount does not shrink during
            // this loop and each index still points at a live child.
            for (int childIndex = 0; childIndex < m_Groups[groupIndex].transform.childCount; childIndex++)
                Destroy(m_Groups[groupIndex].transform.GetChild(childIndex).gameObject);
        }

        // All groups start hidden; the Ship setter turns on only the groups that get icons.
        m_Group1.SetActive(false);
        m_Group2.SetActive(false);
        m_Group3.SetActive(false);
        m_Group4.SetActive(false);
    }
}
