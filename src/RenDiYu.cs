/// <summary>
/// Stock with id REN_DI_YU, base price 50.654 and pool 100000; the constructor adds a noise layer
/// of frequency 10 and weight 2 to the inherited generator, which runs at frequency 7 and weight 2.
/// </summary>
public class RenDiYu : Stock
{
    public RenDiYu()
    {
        m_ID = StockID.REN_DI_YU;
        m_Name = "任地狱";
        m_Describe = "虚拟现实技术的领跑者，首次发行的全沉浸式的AR舱在宅男之间大受好评。";
        m_BasePrice = 50.654f;
        m_PoolMax = 100000;
        BerlinNoise random = new BerlinNoise(1, 1, 1);
        random.setFrequency(10);
        random.setAmplitude(1);
        random.setWeight(2);

        m_BaseRandomer.addBerlinNoiseLayer(random);
        m_BaseRandomer.setFrequency(7);
        m_BaseRandomer.setAmplitude(1);
        m_BaseRandomer.setWeight(2);
    }
}
