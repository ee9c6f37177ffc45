/// <summary>
/// RedGem红宝石
/// </summary>
class RedGem : Item
{
    /// <summary>
    /// Red gem priced 2600, the highest of the ores, with the default 0.1 drop rate.
    /// </summary>
    public RedGem()
    {
        base.Name = "红宝石";
        m_Price = 2600;
        m_Type = ItemsType.MATERIAL_ORE_RED_GEM;
        Description = "红宝石";
        Perview = "Textures/Materials/Ore/RedGem";
        PerfabPath = "Perfabs/Stones/Level1/RedGem";
    }
}
