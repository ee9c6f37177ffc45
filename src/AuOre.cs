/// <summary>
/// AuOre金矿
/// </summary>
class AuOre : Item
{
    /// <summary>
    /// Gold ore priced 128; m_DropRate stays at Item's default 0.1, a random-drop weight of 100.
    /// </summary>
    public AuOre()
    {
        base.Name = "金矿";
        m_Price = 128;
        m_Type = ItemsType.MATERIAL_ORE_AU;
        Description = "金矿";
        Perview = "Textures/Materials/Ore/Au";
        PerfabPath = "Perfabs/Stones/Level1/Au";
    }
}
