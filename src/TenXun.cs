/// <summary>
/// Stock with id TEN_XUN, base price 80 and pool 220000; the constructor adds a noise layer of
/// frequency 130 and weight 4 to the inherited generator, which runs at frequency 30 and weight 2.
/// </summary>
public class TenXun : Stock
{
    public TenXun()
    {
        m_ID = StockID.TEN_XUN;
        m_Name = "疼训科技";
        m_Describe = "一个用北极熊做吉祥物的网络科技公司";
        m_BasePrice = 80;
        m_PoolMax = 220000;
        BerlinNoise random = new BerlinNoise(1, 1, 1);
        random.setFrequency(130);
        random.setAmplitude(1);
        random.setWeight(4);

        m_BaseRandomer.addBerlinNoiseLayer(random);
        m_BaseRandomer.setFrequency(30);
        m_BaseRandomer.setAmplitude(1);
        m_BaseRandomer.setWeight(2);
    }
}
