/// <summary>
/// Drop rate is zero.
/// </summary>
internal class WinMedal : Item
{
    /// <summary>
    /// A plain Item, not a Weapon, configured only with a name, price, type, description and
    /// preview texture.
    /// </summary>
    public WinMedal()
    {
        Name = "干掉别人的勋章";
        m_Price = 1000;
        m_DropRate = 0f;
        m_Type = Item.ItemsType.MATERIAL_PROP_WIN_MEDAL;
        Description = "在地球联合竞技场把别人干翻的证明!";
        Perview = "Textures/Materials/Prop/WinMedal";
    }
}
