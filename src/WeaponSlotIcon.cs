/*
 * One weapon slot's icon. It shows the weapon sprite and a cooldown mask, and for UAV weapons a
 * row of markers for the current number of UAVs. Assigning Slot resets the state and tries to set
 * up the icon. Update retries that setup until the slot has a weapon, then refreshes the mask each
 * frame and refreshes the markers when the UAV count changes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WeaponSlotIcon : MonoBehaviour
{
    public Image Perview;
    public GameObject CoolingMask;
    public GameObject UAVNIconPerfab;
    /// <summary>
    /// Filled once with nine hidden markers the first time a UAV weapon is set up; reused after
    /// that.
    /// </summary>
    List<GameObject> UAVNIconList = new List<GameObject>();
    public GameObject UAVNIconListParentObj;
    int m_CurrentUAVNumber;
    bool isInitWeapon;

    WeaponSlot m_Slot;

    public WeaponSlot Slot { get
        {
            return m_Slot;
        }
        set
        {
            // Resets the shown count and hides all existing markers before the new slot is set up.
            isInitWeapon = false;
            m_CurrentUAVNumber = 0;
            SetUAVNumberShow(0);
            m_Slot = value;
            initWeapon();
        }
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (null == m_Slot || m_Slot.m_Weapon==null)
            return;

        // Retries setup for a slot whose weapon was still null when it was assigned.
        if (!isInitWeapon)
            initWeapon();

        // When m_FireReady is true, adding 1 pushes the clamp to 1, so scale is 0 and the mask is
        // hidden. Otherwise, for example, ShutCooling 1 with ShutVelocity 4 gives 0.25, so the
        // mask is 75 % of the icon's height.
        float scale = 1- Mathf.Clamp(m_Slot.ShutCooling / m_Slot.m_Weapon.ShutVelocity + (m_Slot.m_FireReady?1:0), 0, 1);

        Vector2 cooldownMaskSize = CoolingMask.GetComponent<RectTransform>().sizeDelta;
        cooldownMaskSize.y = GetComponent<RectTransform>().sizeDelta.y * scale;
        CoolingMask.GetComponent<RectTransform>().sizeDelta = cooldownMaskSize;

        UAV uav = m_Slot.m_Weapon as UAV;
        if(uav!=null)
        {
            // Markers are rebuilt only when the UAV count changes.
            if(m_CurrentUAVNumber!= uav.CurrentNumberOfUAV)
            {
                m_CurrentUAVNumber = uav.CurrentNumberOfUAV;
                SetUAVNumberShow(m_CurrentUAVNumber);
            }
        }
    }
    void initWeapon()
    {
        if (m_Slot != null && m_Slot.m_Weapon != null)
        {
            isInitWeapon = true;
            Perview.sprite = Resources.Load<Sprite>(m_Slot.m_Weapon.Perview);
            // Markers are made only for a UAV weapon and only while the list is empty, so setting
            // up again never makes duplicates.
            if((m_Slot.m_Weapon as UAV)!=null&&UAVNIconList.Count==0)
            {
                for (int i = 0; i < 9; i++)
                {
                    GameObject obj = GameObject.Instantiate(UAVNIconPerfab);
                    UAVNIconList.Add(obj);
                    obj.transform.SetParent(UAVNIconListParentObj.transform);
                    obj.transform.localScale = new Vector3(1, 1, 1);
                    obj.SetActive(false);
                }
            }
        }

    }

    void SetUAVNumberShow(int number)
    {
        for (int i = 0;i< UAVNIconList.Count;i++)
        {
            // Shows the first number markers and hides the rest. A count above nine shows all
            // nine.
            if (i < number)
                UAVNIconList[i].SetActive(true);
            else
                UAVNIconList[i].SetActive(false);
        }
    }
}
