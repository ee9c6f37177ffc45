using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Weapon fitting for the slot clicked in EditorMode: rows of the player's weapons of the slot's
/// level. A row click describes that weapon; equip mounts it, and the weapon taken off goes back
/// to the player's items.
/// </summary>
public class WeaponSwitchPanel : MonoBehaviour
{
    public GameObject m_WeaponDescriptionPanel;
    public GameObject m_ItemList;
    // Row template: an ItemPerviewIcon; the panel makes each row a button.
    public GameObject m_ItemPerviewIconPerfab;

    WeaponSlot m_Slot;
    List<Weapon> m_Weapons = new List<Weapon>();
    Weapon m_Selected;

    public void updateItemList(WeaponSlot slot)
    {
        m_Slot = slot;
        m_Selected = null;
        m_Weapons.Clear();
        for (int i = 0; i < m_ItemList.transform.childCount; i++)
        {
            Destroy(m_ItemList.transform.GetChild(i).gameObject);
        }
        foreach (Item item in Player.Instance.Items.Values)
        {
            Weapon weapon = item as Weapon;
            if (weapon == null || weapon.m_Level != slot.m_Level)
            {
                continue;
            }
            int index = m_Weapons.Count;
            m_Weapons.Add(weapon);
            GameObject row = Instantiate(m_ItemPerviewIconPerfab);
            row.transform.SetParent(m_ItemList.transform);
            row.transform.localScale = new Vector3(1, 1, 1);
            row.GetComponent<ItemPerviewIcon>().Item = weapon;
            row.AddComponent<Button>().onClick.AddListener(() => OnItemClicked(index));
        }
    }

    public void SetHidden(bool hidden)
    {
        gameObject.SetActive(!hidden);
        if (hidden)
        {
            m_WeaponDescriptionPanel.SetActive(false);
        }
    }

    public void OnItemClicked(int index)
    {
        m_Selected = m_Weapons[index];
        m_WeaponDescriptionPanel.SetActive(true);
        m_WeaponDescriptionPanel.GetComponent<WeaponDescriptionPanel>().PerviewWeapon = m_Selected;
    }

    public void OnEquipClicked()
    {
        if (m_Selected == null)
        {
            return;
        }
        Player.Instance.removeItem(m_Selected.m_Type, 1);
        Switch(ItemFactory.Instance.createItem(m_Selected.m_Type.ToString()) as Weapon);
    }

    public void OnTakeOffClicked()
    {
        Switch(null);
    }

    void Switch(Weapon weapon)
    {
        Weapon old = m_Slot.m_Weapon;
        m_Slot.switchWeapon(weapon, true);
        if (old != null)
        {
            Player.Instance.addItem(old.m_Type, 1);
        }
        m_WeaponDescriptionPanel.SetActive(false);
        updateItemList(m_Slot);
    }
}
