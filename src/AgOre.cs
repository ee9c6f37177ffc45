/*
 * Silver ore item with price 55, Item's default drop rate, a preview texture and a stone prefab
 * path.
 */
using UnityEngine;

/// <summary>
/// AgOre银矿
/// </summary>
class AgOre : Item
{
    public AgOre()
    {
        base.Name = "银矿";
        m_Price = 55;
        m_Type = ItemsType.MATERIAL_ORE_AG;
        base.Description = "银矿";
        base.Perview = "Textures/Materials/Ore/Ag";
        PerfabPath = "Perfabs/Stones/Level1/Ag";
    }
}
