/*
 * Binds one row to a WeaponSlot. Setting the slot shows its weapon's name and sprite ("none" and
 * no sprite when it is empty) and its group, and a group click writes straight into the slot.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A row of WeaponGroupPanel: one weapon slot, its weapon and its fire group (1 to 4).
/// </summary>
public class WeaponGroupItem : MonoBehaviour
{
    public Text m_NameL;
    public Image m_Perview;
    public Text m_GroupL;

    WeaponSlot m_WeaponSlot;

    public WeaponSlot WeaponSlot
    {
        get { return m_WeaponSlot; }
        set
        {
            m_WeaponSlot = value;
            Weapon weapon = m_WeaponSlot.m_Weapon;
            m_NameL.text = weapon != null ? weapon.Name : "none";
            m_Perview.sprite = weapon != null ? Resources.Load<Sprite>(weapon.Perview) : null;
            m_Perview.preserveAspect = true;
            m_GroupL.text = m_WeaponSlot.WeaponGroup.ToString();
        }
    }

    public void OnGroupClicked(int group)
    {
        // For example, 7 becomes 4 and 0 becomes 1.
        m_WeaponSlot.WeaponGroup = Mathf.Clamp(group, 1, 4);
        m_GroupL.text = m_WeaponSlot.WeaponGroup.ToString();
    }
}
