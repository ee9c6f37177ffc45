/*
 * Describes a mining area as a table from item type to per-roll drop chance, and Dig makes one
 * mining attempt against that table.
 */
using System.Collections.Generic;
using UnityEngine;

public class MineFiled
{
    public string m_SceneName;

    // 总占有量
    public float AllDensity = 1.0f;

    public Dictionary<Item.ItemsType, float> ProductionList = new Dictionary<Item.ItemsType, float>();

    public string Name = "NONE";

    public string Description = "NONE";

    // 入场费
    public int m_EntranceTicketPrice = 500;
    public MineFiled()
    {
        ProductionList.Clear();
        ProductionList.Add(Item.ItemsType.MATERIAL_ORE_FE, 0.2f);
        ProductionList.Add(Item.ItemsType.MATERIAL_ORE_AG, 0.1f);

    }

    // 挖掘
    public Item Dig()
    {
        // Each value is a percent chance: Random.Range(0, 100) falls below 0.2 about 0.2% of the
        // time. The first hit the factory turns into an item is returned, otherwise null.
        foreach (KeyValuePair<Item.ItemsType, float> iter in ProductionList)
        {
            if (Random.Range(0, 100.0f) < iter.Value)
            {
                Item item = ItemFactory.Instance.createItem(iter.Key.ToString());
                if (item != null)
                {
                    MessageShow.Instance.Messaage("挖到\"" + item.Name + "\"了");
                    return item;
                }
            }
        }
        return null;
    }
}
