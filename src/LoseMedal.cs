/// <summary>
/// LoseMedal失败的勋章
/// </summary>
class LoseMedal : Item
{
    /// <summary>
    /// Price is -10000 and drop rate is 0, so createRandomItem gives it no weight and never returns
    /// it.
    /// </summary>
    public LoseMedal()
    {
        base.Name = "被打趴下的勋章";
        m_Price = -10000;
        m_DropRate = 0;
        m_Type = ItemsType.MATERIAL_PROP_LOSE_MEDAL;
        base.Description = "在地球联合被别人打趴下的证明";
        base.Perview = "Textures/Materials/Prop/LoseMedal";
    }
}
