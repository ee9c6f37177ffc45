/*
 * Decides which weapon entries in the shop are visible from size and damage-type toggles, and
 * leaves entries that hold anything but a weapon as they are. A filter change makes the shop
 * rebuild, which applies the filter again. A click or multi-touch outside the UI closes the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class WeaponFilterPanel : MonoBehaviour
{
    public Toggle m_BigWeapon;
    public Toggle m_MiddleWeapon;
    public Toggle m_SmallWeapon;
    public Toggle m_KWeapon;
    public Toggle m_EWeapon;
    public Toggle m_ENWeapon;
    public Shop m_Shop;

    void Start()
    {

    }

    public void CheckFilter(List<CommodityItem> items)
    {
        foreach (var item in items)
        {
            CheckFilter(item);
        }
    }

    public void CheckFilter(CommodityItem item)
    {
        var weapon = item.Item as Weapon;
        if (weapon == null)
        {
            return;
        }
        item.gameObject.SetActive(CheckFilter(weapon));
    }


    public void CheckFilter(SellItemItem item)
    {
        var weapon = item.Item as Weapon;
        if (weapon == null)
        {
            return;
        }
        item.gameObject.SetActive(CheckFilter(weapon));
    }

    public bool CheckFilter(Weapon weapon)
    {
        // Size decides first, and damage type is checked only if size passed, so a middle kinetic
        // weapon needs both the middle and kinetic toggles on. A size outside the three stays
        // hidden, and a damage type outside the three keeps the size result.
        bool show = false;
        if (weapon.m_Level == Weapon.Level.LEVEL_BIG)
        {
            show = m_BigWeapon.isOn;
        }
        if (weapon.m_Level == Weapon.Level.LEVEL_MIDDLE)
        {
            show = m_MiddleWeapon.isOn;
        }
        if (weapon.m_Level == Weapon.Level.LEVEL_SMALL)
        {
            show = m_SmallWeapon.isOn;
        }
        if (show)
        {
            if (weapon.m_DamageType == Weapon.DamageType.TYPE_KINETIC)
            {
                show = m_KWeapon.isOn;
            }
            if (weapon.m_DamageType == Weapon.DamageType.TYPE_EXPLOSION)
            {
                show = m_EWeapon.isOn;
            }
            if (weapon.m_DamageType == Weapon.DamageType.TYPE_ENERGY)
            {
                show = m_ENWeapon.isOn;
            }
        }

        return show;
    }

    public void OnFilterChanged()
    {
        m_Shop.Refresh();
    }

    void Update()
    {
        if (!UtilsUnity.IsOnUI(Input.mousePosition))
        {
            if (Input.touchCount > 1 || Input.GetMouseButtonDown(0))
            {
                this.gameObject.SetActive(false);
            }
        }
    }
}
