/// <summary>
/// OldMetal废金属
/// </summary>
class OldMetal : Item
{
    public OldMetal()
    {
        base.Name = "废金属";
        // Price 20, below the 120 and 150 of the weapons shown, so this item sells for the least.
        m_Price = 20;
        m_Type = ItemsType.MATERIAL_PROP_OLD_METAL;
        Description = "各种各样的金属参杂在里面，分类后卖回收站应该值不少钱";
        Perview = "Textures/Materials/Prop/OldMetal";
        m_DropRate = 0.1f;
    }
}
