/*
 * Holds one shared registry, reached through Instance, of ship prefabs and live ships. Init
 * reloads the prefab list from Perfabs/Ships/Common, while Ship adds itself in Awake and removes
 * itself in OnDestroy. Stones go to m_NoShps and every other ship to m_Ships, the only list that
 * NumShips and GetShip index.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ship prefabs on sale and in random fights, and the registry of live ships (stones apart).
/// </summary>
public class ShipManager
{
    public static ShipManager Instance = new ShipManager();

    public List<Ship> m_NoShps = new List<Ship>();
    private List<Ship> m_Ships = new List<Ship>();
    private List<GameObject> m_ShipPerfabs = new List<GameObject>();

    public int NumShips
    {
        get { return m_Ships.Count; }
    }

    private ShipManager()
    {
    }

    public void Init()
    {
        m_ShipPerfabs.Clear();
        foreach (Object perfab in Resources.LoadAll("Perfabs/Ships/Common"))
        {
            m_ShipPerfabs.Add(perfab as GameObject);
        }
    }

    public List<GameObject> GetAllShipList()
    {
        return m_ShipPerfabs;
    }

    public Ship GetShip(int index)
    {
        return m_Ships[index];
    }

    public void AddShip(Ship ship)
    {
        if (ship is Stone)
        {
            m_NoShps.Add(ship);
        }
        else
        {
            m_Ships.Add(ship);
        }
    }

    public void RemoveShip(Ship ship)
    {
        // A ship sits in only one list; Remove on the other just returns false.
        m_Ships.Remove(ship);
        m_NoShps.Remove(ship);
    }
}
