/*
 * Keeps a single static registry of FlyItem objects that others add and remove. It empties the
 * registry whenever any scene unloads. Range queries return the hostile items as FLYITEM targets
 * with their distance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

class FlyItemManager
{
    public static FlyItemManager Instance = new FlyItemManager();

    private List<FlyItem> m_FlyItems = new List<FlyItem>();

    public int NumFlyItmes { get => m_FlyItems.Count; }

    private FlyItemManager()
    {
        // Subscribes from the private constructor, so the handler is registered once, for the
        // static Instance.
        SceneManager.sceneUnloaded += OnUnSceneLoaded;
    }
    
    public void AddFlyItem(FlyItem item)
    {
        m_FlyItems.Add(item);
    }

    public void RemoveFlyItem(FlyItem item)
    {
        m_FlyItems.Remove(item);
    }

    public List<ArmTarget> checkFlyItemsInRange(Vector3 position, float distance, string selfInfluence)
    {
        List<ArmTarget> targetCombatInRange = new List<ArmTarget>();

        for (int i = 0; i < NumFlyItmes; i++)
        {
            float derDistance = (m_FlyItems[i].transform.position - position).magnitude;
            // The test is strict: with distance 10, an item exactly 10 units away is left out.
            // Hostility is decided by InfluenceMG from the caller's influence string and the
            // item's own.
            if (derDistance < distance && InfluenceMG.get().isHostile(selfInfluence, m_FlyItems[i].m_Influence))
            {
                ArmTarget armTarget = new ArmTarget(null, 0f);
                armTarget.Target = m_FlyItems[i].gameObject;
                armTarget.Distance = derDistance;
                armTarget.Type = ArmTarget.TargetType.FLYITEM;
                targetCombatInRange.Add(armTarget);
            }
        }
        return targetCombatInRange;
    }


    public void OnUnSceneLoaded(Scene scene)
    {
        m_FlyItems.Clear();
    }

}
