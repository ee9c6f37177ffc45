/*
 * Fills the panel's labels from one weapon whenever PerviewWeapon is set. It shows the name, a
 * sprite loaded from Resources by the weapon's Perview path, fixed words for level and damage
 * kind, damage, range and interval. Setting null only hides the panel, and the labels keep the
 * previous weapon's text.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one weapon: name, picture, level, damage kind, damage, range, interval and description.
/// </summary>
public class WeaponDescriptionPanel : MonoBehaviour
{
    public Text m_NameL;
    public Image m_Perview;
    public Text m_LevelL;
    public Text m_DamageTypeL;
    public Text m_DamageL;
    public Text m_RangeL;
    public Text m_IntervalL;
    public Text m_DescriptionL;

    Weapon m_Weapon;

    /// <summary>
    /// Null (an item that is no weapon) hides the panel.
    /// </summary>
    public Weapon PerviewWeapon
    {
        get { return m_Weapon; }
        set
        {
            m_Weapon = value;
            // Setting a weapon never activates the panel, so callers switch it on themselves, as
            // WeaponSwitchPanel does before assigning.
            if (m_Weapon == null)
            {
                gameObject.SetActive(false);
                return;
            }
            m_NameL.text = m_Weapon.Name;
            // Resources.Load gives null when no sprite lies at that path, which leaves the image
            // empty.
            m_Perview.sprite = Resources.Load<Sprite>(m_Weapon.Perview);
            m_Perview.preserveAspect = true;
            switch (m_Weapon.m_Level)
            {
                case Weapon.Level.LEVEL_SMALL: m_LevelL.text = "小型"; break;
                case Weapon.Level.LEVEL_MIDDLE: m_LevelL.text = "中型"; break;
                case Weapon.Level.LEVEL_BIG: m_LevelL.text = "大型"; break;
                // A level outside the three named ones shows its enum name instead of a word.
                default: m_LevelL.text = m_Weapon.m_Level.ToString(); break;
            }
            switch (m_Weapon.m_DamageType)
            {
                case Weapon.DamageType.TYPE_KINETIC: m_DamageTypeL.text = "动能"; break;
                case Weapon.DamageType.TYPE_ENERGY: m_DamageTypeL.text = "能量"; break;
                case Weapon.DamageType.TYPE_EXPLOSION: m_DamageTypeL.text = "爆炸"; break;
                default: m_DamageTypeL.text = m_Weapon.m_DamageType.ToString(); break;
            }
            m_DamageL.text = m_Weapon.Damage.ToString();
            // Ranges are shown scaled by 100, as ShipDescriptionPanel shows the detect range.
            m_RangeL.text = (m_Weapon.ShutRange * 100).ToString();
            // ShutVelocity is the cooldown that WeaponSlot.Update compares ShutCooling against, so
            // 0.5 shows "0.5s".
            m_IntervalL.text = m_Weapon.ShutVelocity + "s";
            m_DescriptionL.text = m_Weapon.Description;
        }
    }
}
