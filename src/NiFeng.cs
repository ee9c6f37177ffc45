/// <summary>
/// Stock with id NI_FENG, base price 198 and pool 100000; the constructor adds a noise layer of
/// frequency 1 and weight 2 to the inherited generator, which runs at frequency 2.
/// </summary>
public class NiFeng : Stock
{
    public NiFeng()
    {
        m_ID = StockID.NI_FENG;
        m_Name = "逆风速运";
        m_Describe = "大型运输合约商";
        m_BasePrice = 198;
        m_PoolMax = 100000;
        BerlinNoise random = new BerlinNoise(1, 1, 1);
        random.setFrequency(1);
        random.setAmplitude(1);
        random.setWeight(2);

        m_BaseRandomer.addBerlinNoiseLayer(random);
        m_BaseRandomer.setFrequency(2);
        m_BaseRandomer.setAmplitude(1);
        m_BaseRandomer.setWeight(1);
    }
}
