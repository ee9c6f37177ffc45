/// <summary>
/// Stock with id LAI_YANG, base price 210 and pool 28000; the constructor adds a noise layer of
/// frequency 13 and weight 0.5 to the inherited generator, which runs at frequency 1.
/// </summary>
public class LaiYang : Stock
{
    public LaiYang()
    {
        m_ID = StockID.LAI_YANG;
        m_Name = "赖阳钢管厂";
        m_Describe = "高级军备制造商";
        m_BasePrice = 210;
        m_PoolMax = 28000;
        BerlinNoise random = new BerlinNoise(1, 1, 1);
        random.setFrequency(13);
        random.setAmplitude(1);
        random.setWeight(0.5f);

        m_BaseRandomer.addBerlinNoiseLayer(random);
        m_BaseRandomer.setFrequency(1);
        m_BaseRandomer.setAmplitude(1);
        m_BaseRandomer.setWeight(1);
    }
}
