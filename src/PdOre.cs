/// <summary>
/// PdOre钯矿
/// </summary>
class PdOre : Item
{
    /// <summary>
    /// Palladium ore priced 220; StoneExplosion spawns its PerfabPath prefab when it drops.
    /// </summary>
    public PdOre()
    {
        base.Name = "钯矿";
        m_Price = 220;
        m_Type = ItemsType.MATERIAL_ORE_PD;
        Description = "钯矿";
        Perview = "Textures/Materials/Ore/Pd";
        PerfabPath = "Perfabs/Stones/Level1/Pd";
    }
}
