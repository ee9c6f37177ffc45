/// <summary>
/// Item priced at 4; m_Type stays at its default NONE.
/// </summary>
class IronPlate : Item
{
    public IronPlate()
    {
        Name = "IronPlate";
        m_Price = 4;
    }
}
