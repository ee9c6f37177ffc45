/// <summary>
/// LoseMedal失败的勋章
/// </summary>
class LoseMedal : Item
{
    public LoseMedal()
    {
        base.Name = "被打趴下的勋章";
        m_Price = -10000;
        // A zero rate adds no weight band, so createRandomItem never picks this medal.
        m_DropRate = 0;
        m_Type = ItemsType.MATERIAL_PROP_LOSE_MEDAL;
        base.Description = "在地球联合被别人打趴下的证明";
        base.Perview = "Textures/Materials/Prop/LoseMedal";
    }
}
/// <summary>
/// OldMetal废金属
/// </summary>
class OldMetal : Item
{
    public OldMetal()
    {
        base.Name = "废金属";
        m_Price = 20;
        m_Type = ItemsType.MATERIAL_PROP_OLD_METAL;
        Description = "各种各样的金属参杂在里面，分类后卖回收站应该值不少钱";
        Perview = "Textures/Materials/Prop/OldMetal";
        m_DropRate = 0.1f;
    }
}
