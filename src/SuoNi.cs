/// <summary>
/// Stock with id SUO_NI, base price 65 and pool 140000; the constructor adds a noise layer of
/// frequency 1 and weight 2 to the inherited generator, which runs at frequency 1 and weight 2.
/// </summary>
public class SuoNi : Stock
{
    public SuoNi()
    {
        m_ID = StockID.SUO_NI;
        m_Name = "锁泥";
        m_Describe = "高级电子产品制造商";
        m_BasePrice = 65;
        m_PoolMax = 140000;
        BerlinNoise random = new BerlinNoise(1, 1, 1);
        random.setFrequency(1);
        random.setAmplitude(1);
        random.setWeight(2);

        m_BaseRandomer.addBerlinNoiseLayer(random);
        m_BaseRandomer.setFrequency(1);
        m_BaseRandomer.setAmplitude(1);
        m_BaseRandomer.setWeight(2);
    }
}
