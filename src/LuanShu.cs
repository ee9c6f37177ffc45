/// <summary>
/// Stock with id LUAN_SHU, base price 20.78 and pool 60000; the constructor adds a noise layer of
/// frequency 32 and weight 2 to the inherited generator, which runs at frequency 5.
/// </summary>
public class LuanShu : Stock
{
    public LuanShu()
    {
        m_ID = StockID.LUAN_SHU;
        m_Name = "孪术科技";
        m_Describe = "涉猎多个领域的公司，在采矿业，软件科技，技术服务，重工制造均有业务来往。";
        m_BasePrice = 20.78f;
        m_PoolMax = 60000;
        BerlinNoise random = new BerlinNoise(1, 1, 1);
        random.setFrequency(32);
        random.setAmplitude(1);
        random.setWeight(2);

        m_BaseRandomer.addBerlinNoiseLayer(random);
        m_BaseRandomer.setFrequency(5);
        m_BaseRandomer.setAmplitude(1);
        m_BaseRandomer.setWeight(1);
    }
}
