/*
 * Holds a ship's numbers, loadout and side, turned into JSON for saves. The setters clamp Electric
 * to 0..m_ElectricMax and StructurePoint to 0..StructurePointMax, and that max is stored unscaled
 * and read through m_StructMultiply.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A ship's data. The twenty public fields travel in this order through GeneratedNetworkCode.
/// </summary>
[System.Serializable]
public class ShipStruct
{
    public enum ShipRank
    {
        RANK_CIVIL,
        RANK_MILITARY,
        RANK_STATION
    }

    // When set on the prefab, load(json) takes the saved struct instead of the prefab's.
    public bool LoadStruct = false;
    public float DigOreEta = 1;
    public float VelocityMax = 150;
    public float RotateSpeedMax = 120;
    public float m_StructurePoint = 1000;
    public float m_StructurePointMax = 1000;
    public int m_Price = 1000;
    public string m_Influence = InfluenceMG.INFLUENCE_PLAYER;
    public string m_ResearchInfluence = InfluenceMG.INFLUENCE_OTHER;
    public float m_DetectRange = 12;
    public float m_ElectricMax = 1000;
    public float m_ElectricIncrement = 20;
    public float m_ElectricPower = 60;
    public string m_Name = "none";
    public string Description = "none";
    public Driver.DriveLevel m_LicenseLevel = Driver.DriveLevel.LEVEL_D;
    public ShipRank m_Rank = ShipRank.RANK_MILITARY;
    public List<WeaponSlotStruct> m_Weapons = new List<WeaponSlotStruct>();
    public List<FeatureSlotStruct> m_Features = new List<FeatureSlotStruct>();
    public float m_StructMultiply = 1;

    private float m_Electric;

    public float Electric
    {
        get { return m_Electric; }
        // The clamp runs only when the value is set, so lowering m_ElectricMax later leaves a
        // higher charge until the next write.
        set { m_Electric = Mathf.Clamp(value, 0, m_ElectricMax); }
    }

    public float StructurePointMax
    {
        get { return m_StructurePointMax * m_StructMultiply; }
        // Dividing makes the getter return what was set: with multiply 2, setting 3000 stores 1500
        // and reads back 3000.
        set { m_StructurePointMax = value / m_StructMultiply; }
    }

    public float StructurePoint
    {
        get { return m_StructurePoint; }
        // Clamps to the scaled max, so multiply 1.5 on 1000 allows 1500; damage past zero stops at
        // 0, which Ship.LateUpdate treats as death.
        set { m_StructurePoint = Mathf.Clamp(value, 0, StructurePointMax); }
    }

    public string Influence
    {
        get { return m_Influence; }
        set { m_Influence = value; }
    }

    public float DetectRange
    {
        get { return m_DetectRange; }
        set { m_DetectRange = value; }
    }
}
