/*
 * One concrete stock with its fixed identity, a base price of 180 and a pool of 170,000 shares.
 * Its price randomness adds one BerlinNoise layer to the base randomizer, each with its own
 * frequency, amplitude and weight.
 */
using UnityEngine;

public class WeiRuan : Stock
{
    public WeiRuan()
    {
        m_ID = StockID.WEI_RUAN;
        m_Name = "危软";
        m_Describe = "战舰操作系统制造商";
        m_BasePrice = 180.0f;
        m_PoolMax = 17 * 10000;

        var random = new BerlinNoise(1.0f, 1.0f, 1.0f);
        random.setFrequency(240.0f);
        random.setAmplitude(1.0f);
        random.setWeight(3.0f);

        m_BaseRandomer.addBerlinNoiseLayer(random);
        m_BaseRandomer.setFrequency(40.0f);
        m_BaseRandomer.setAmplitude(1.0f);
        m_BaseRandomer.setWeight(2.0f);
    }
}
