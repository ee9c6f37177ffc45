/// <summary>
/// EngineA引擎A
/// </summary>
class EngineA : Item
{
    /// <summary>
    /// Priciest engine at 13000; its drop rate of 0.01 gives a weight of 10 in
    /// ItemFactory.createRandomItem, a tenth of the default 0.1.
    /// </summary>
    public EngineA()
    {
        base.Name = "A级引擎";
        m_Price = 13000;
        m_Type = ItemsType.MATERIAL_PROP_ENGINEA;
        base.Description = "咯";
        base.Perview = "Textures/Materials/Prop/EngineA";
        m_DropRate = 0.01f;
    }
}
/// <summary>
/// EngineB引擎B
/// </summary>
class EngineB : Item
{
    /// <summary>
    /// Same setup as EngineA but priced at 6000; like every engine here, PerfabPath keeps its
    /// default none.
    /// </summary>
    public EngineB()
    {
        base.Name = "B级引擎";
        m_Price = 6000;
        m_Type = ItemsType.MATERIAL_PROP_ENGINEB;
        base.Description = "咯";
        base.Perview = "Textures/Materials/Prop/EngineB";
        m_DropRate = 0.01f;
    }
}
/// <summary>
/// EngineC引擎C
/// </summary>
class EngineC : Item
{
    /// <summary>
    /// Priced at 1000, with the same 0.01 drop weight as the other engines.
    /// </summary>
    public EngineC()
    {
        base.Name = "C级引擎";
        m_Price = 1000;
        m_Type = ItemsType.MATERIAL_PROP_ENGINEC;
        base.Description = "咯";
        base.Perview = "Textures/Materials/Prop/EngineC";
        m_DropRate = 0.01f;
    }
}
/// <summary>
/// EngineD引擎D
/// </summary>
class EngineD : Item
{
    /// <summary>
    /// Cheapest engine at 400, sharing the 0.01 drop rate.
    /// </summary>
    public EngineD()
    {
        base.Name = "D级引擎";
        m_Price = 400;
        m_Type = ItemsType.MATERIAL_PROP_ENGINED;
        base.Description = "咯";
        base.Perview = "Textures/Materials/Prop/EngineD";
        m_DropRate = 0.01f;
    }
}
