/*
 * Coordinates the ships that are direct children of this object. Start gives them this
 * headquarters' influence. Each frame, Update sends idle drivers toward Target and destroys the
 * headquarters once no child carries a Ship. SupportMe and FoundTarget assign a target to nearby
 * drivers that have none yet. ShipFactory children are skipped in both, and in
 * GetShipsOfArmTarget, which lists the children already chasing a given target.
 */
using UnityEngine;
using System.Collections.Generic;
using mConfig;

public class Headquarters : MonoBehaviour
{
    public GameObject Target;
    public string Influence;
	// Start is called before the first frame update
	void Start()
    {
        // Only a non-empty Influence is pushed, and only to direct children, not to deeper
        // descendants.
        if (Influence != "")
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                Ship ship = transform.GetChild(i).GetComponent<Ship>();
                if (ship)
                {
                    ship.m_ShipStruct.Influence = Influence;
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        int numShips = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            Driver driver = child.GetComponent<Driver>();

            Ship ship = child.GetComponent<Ship>();
            if (ship != null)
            {
                numShips++;
            }

            // A driver is switched only from idle, so drivers already moving or in another state
            // keep their current orders.
            if (driver && Target && driver.m_CurrentState == Driver.State.STATE_IDLE)
            {
                driver.m_CurrentState = Driver.State.STATE_MOVE;
                driver.Target = Target;
            }
        }

        // Children without a Ship do not count, so a headquarters left with only non-ship children
        // destroys itself.
        if (numShips == 0)
        {
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// Picks free drivers within 20 units of the caller and sends the nearest ones to target. It
    /// stops once their summed FightingCapacity covers supportFightingCapacity.
    /// </summary>
    public void SupportMe(GameObject target, GameObject me, float supportFightingCapacity)
    {
        List<ArmTarget> supportList = new List<ArmTarget>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (child.GetComponent<ShipFactory>())
            {
                continue;
            }

            Driver driver = child.GetComponent<Driver>();
            if (driver == null || driver.Target != null)
            {
                continue;
            }

            float distance = (child.transform.position - me.transform.position).magnitude;
            if (distance > 20.0f)
            {
                continue;
            }

            supportList.Add(new ArmTarget(child.gameObject, distance));
        }

        // 从小到大排序
        ArmTarget tmp = null;//作为排序中数据交换的临时变量    
        // Exchange sort by ascending distance, so the nearest helpers are sent first.
        for (int j = 0; j < supportList.Count; j++)
        {
            for (int k = j + 1; k < supportList.Count; k++)
            {
                if (supportList[j].Distance > supportList[k].Distance)
                {
                    tmp = supportList[j];
                    supportList[j] = supportList[k];
                    supportList[k] = tmp;
                }
            }
        }
        foreach (ArmTarget armTarget in supportList)
        {
            GameObject obj = armTarget.Target;
            if (!obj)
            {
                continue;
            }
            Ship ship = obj.GetComponent<Ship>();
            Driver driver = obj.GetComponent<Driver>();

            if (ship && driver)
            {
                // Example: a need of 10 with ships of capacity 4 then 7 leaves 6, then -1, and the
                // loop stops after two ships. A listed child without a Ship is skipped and does
                // not reduce the need.
                supportFightingCapacity -= ship.FightingCapacity;
                driver.Target = target;
            }

            if (supportFightingCapacity <= 0.0f)
            {
                break;
            }
        }
    }

    public void FoundTarget(GameObject target)
    {
        List<ArmTarget> supportList = new List<ArmTarget>();

        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (child.GetComponent<ShipFactory>())
            {
                continue;
            }

            Driver driver = child.GetComponent<Driver>();
            Ship ship = child.GetComponent<Ship>();

            // As in SupportMe, a pilot without a ship is not sent.
            if (driver == null || ship == null || driver.Target != null)
            {
                continue;
            }

            float distance = (child.transform.position - target.transform.position).magnitude;
            // The reach is three times each ship's own detect range: with DetectRange 5, only
            // ships within 15 units of the target are sent.
            if (distance > ship.m_ShipStruct.DetectRange * 3.0f)
            {
                continue;
            }

            supportList.Add(new ArmTarget(child.gameObject, distance));
            driver.Target = target;
        }
    }

    /// <summary>
    /// Matches by reference against each driver's Target. Children without a Driver are ignored.
    /// </summary>
    public List<GameObject> GetShipsOfArmTarget(GameObject target)
    {
        List<GameObject> collectionShipsOfTarget = new List<GameObject>();
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject child = transform.GetChild(i).gameObject;
            if (child.GetComponent<ShipFactory>())
            {
                continue;
            }

            Driver driver = child.GetComponent<Driver>();
            if (!driver)
            {
                continue;
            }
            if (target == driver.Target)
            {
                collectionShipsOfTarget.Add(child);
            }
        }
        return collectionShipsOfTarget;
    }
}
