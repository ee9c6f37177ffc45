/*
 * Base class for all stocks. Prices are worked out from a noise generator seeded with the stock's
 * id, so no price history is stored. A day's price compounds one noise step per day from m_BaseDay
 * onward, and within a day GetPriceNow adds smaller steps over a per-day number of intervals,
 * blending into tomorrow's price in the last one. Init must run before GetPriceNow, because Init
 * caches the prices for today, yesterday and tomorrow.
 */
using UnityEngine;

public class Stock
{
    /// <summary>
    /// 股票ID
    /// </summary>
    public enum StockID
    {
        TEN_XUN = 100,
        REN_DI_YU = 101,
        LUAN_SHU = 102,
        SUO_NI = 103,
        WEI_RUAN = 104,
        LAI_YANG = 105,
        DA_MI = 106,
        NI_FENG = 107,
    };

    int m_BaseDay = 727740;
    /// <summary>
    /// 股票名
    /// </summary>
    public string m_Name;
    /// <summary>
    /// 描述
    /// </summary>
    public string m_Describe;
    /// <summary>
    /// 基础价格
    /// </summary>
    public float m_BasePrice;

    public int m_PoolMax = 1000000;

    public StockID m_ID;

    int m_ThedayDetailNumber;
    public float m_ThedayPrice;
    public float m_YesterdayPrice;
    public float m_TomorrowPrice;

    /// <summary>
    /// 伯林噪声生成器
    /// </summary>
    protected BerlinNoise m_BaseRandomer = new BerlinNoise(1, 1, 1);

    public int m_Now;

    public Stock()
    {
        m_ThedayDetailNumber = GetThedayDetailNumber(UtilsGame.GetSeedToday());
    }

    public void Init()
    {
        m_ThedayDetailNumber = GetThedayDetailNumber(UtilsGame.GetSeedToday());
        m_ThedayPrice = CalcPrice();
        m_YesterdayPrice = CalcPriceAtOneday(UtilsGame.GetSeedToday() - 1);
        m_TomorrowPrice = CalcPriceAtOneday(UtilsGame.GetSeedToday() + 1);
    }

    /// <summary>
    /// 计算当前股价
    /// </summary>
    /// <returns>股价</returns>
    public float CalcPrice()
    {
        int daySeed = UtilsGame.GetSeedToday();
        return CalcPriceAtOneday(daySeed);
    }

    /// <summary>
    /// 计算某天的价格
    /// </summary>
    /// <param name="daySeed"></param>
    /// <returns></returns>
    public float CalcPriceAtOneday(int daySeed)
    {
        // Each day from m_BaseDay through daySeed multiplies the price by 1 + noise*0.1, so 70
        // with one noise of 0.5 becomes 73.5; a daySeed before m_BaseDay returns the base price.
        float price = m_BasePrice;
        for (int i = m_BaseDay; i <= daySeed; i++)
        {
            float r = GetRandom(i) * 0.1f;
            price += price * r;
        }
        return price;
    }

    public float GetRateAtOneday(int daySeed)
    {
        // Noise*10 equals that day's CalcPriceAtOneday step expressed in percent: noise 0.3 raises
        // the price by 3%, and this returns 3.
        return GetRandom(daySeed) * 10;
    }

    /// <summary>
    /// 获得今日的大约涨幅
    /// </summary>
    /// <returns></returns>
    public float GetRateToDay()
    {
        return GetRateAtOneday(UtilsGame.GetSeedToday());
    }

    /// <summary>
    /// 获得伯林噪声
    /// </summary>
    /// <param name="index"> 取噪声的索引</param>
    /// <returns></returns>
    public float GetRandom(int index)
    {
        m_BaseRandomer.setSeed((int)m_ID);
        return m_BaseRandomer.berlinNoise(index);
    }

    public int GetThedayDetailNumber(int daySeed)
    {
        return (int)((UtilsMath.rand(daySeed, daySeed) + 1f) * 0.5f * 50) + 10;
    }

    public float GetPriceNow()
    {
        int now = UtilsGame.GetSeedNow();
        if (now < m_Now)
        {
            Init();
        }
        m_Now = now;
        // With 40 intervals each one lasts 2160 units, so m_Now = 5000 gives interval 2, about 31%
        // of the way into the next.
        float divideTime = 24 * 60 * 60 / (float)m_ThedayDetailNumber;
        int detailIndex = (int)(m_Now / divideTime);
        float divedeOffset = (m_Now % divideTime) / divideTime;
        float price = m_ThedayPrice;
        for (int i = 1; i <= detailIndex; i++)
        {
            price += price * (GetRandom(UtilsGame.GetSeedToday() + i) * 0.05f);
        }
        if (detailIndex == m_ThedayDetailNumber - 1)
        {
            price = Mathf.Lerp(price, m_TomorrowPrice, divedeOffset);
        }
        else
        {
            price += m_ThedayPrice * (GetRandom(UtilsGame.GetSeedToday() + detailIndex + 1) * 0.1f * divedeOffset);
        }
        // The result stays within 10% of today's cached price either way; before Init that price
        // is 0, so the result is 0.
        price = Mathf.Clamp(price, m_ThedayPrice - m_ThedayPrice *0.1f, m_ThedayPrice + m_ThedayPrice * 0.1f);
        return price;
    }
}
