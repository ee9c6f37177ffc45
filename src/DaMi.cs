/// <summary>
/// Stock with id DA_MI, base price 70 and pool 40000; the constructor adds a noise layer of
/// frequency 50 and weight 1 to the inherited generator, which runs at frequency 2.
/// </summary>
public class DaMi : Stock
{
    public DaMi()
    {
        m_ID = StockID.DA_MI;
        m_PoolMax = 40000;
        m_Name = "大米科技";
        m_Describe = "便携战术系统开发商";
        m_BasePrice = 70;
        BerlinNoise random = new BerlinNoise(1, 1, 1);
        random.setFrequency(50);
        random.setAmplitude(1);
        random.setWeight(1);

        m_BaseRandomer.addBerlinNoiseLayer(random);
        m_BaseRandomer.setFrequency(2);
        m_BaseRandomer.setAmplitude(1);
        m_BaseRandomer.setWeight(1);
    }
}
