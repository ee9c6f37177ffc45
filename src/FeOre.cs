/// <summary>
/// FeOre铁矿
/// </summary>
class FeOre : Item
{
    /// <summary>
    /// Iron ore, the cheapest ore at 14; StoneExplosion loads its PerfabPath to spawn pieces.
    /// </summary>
    public FeOre()
    {
        base.Name = "铁矿";
        m_Price = 14;
        m_Type = ItemsType.MATERIAL_ORE_FE;
        Description = "铁矿";
        Perview = "Textures/Materials/Ore/Fe";
        PerfabPath = "Perfabs/Stones/Level1/Fe";
    }
}
