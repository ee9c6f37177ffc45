/*
 * Lazy singleton registry of the eight stock types. Register builds one prototype per type to read
 * its id. Init then stores a fresh, initialised instance of each type under the id's enum name,
 * such as "DA_MI". CreateStock and RandomCreateOne build new instances on each call rather than
 * returning the stored ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

class StockFactory
{
    public static StockFactory m_Instance;

    public static StockFactory Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new StockFactory();
                m_Instance.Init();
            }
            return m_Instance;
        }
    }

    public List<StockObjBase> m_Stockbjs = new List<StockObjBase>();
    public Dictionary<string, Stock> m_Stocks = new Dictionary<string, Stock>();

    public void Register<T>() where T : new()
    {
        m_Stockbjs.Add(new StockObj<T>());
    }

    private void Init()
    {

        Register<LuanShu>();
        Register<RenDiYu>();
        Register<TenXun>();
        Register<SuoNi>();
        Register<WeiRuan>();
        Register<LaiYang>();
        Register<DaMi>();
        Register<NiFeng>();

        foreach (var item in m_Stockbjs)
        {
            // Dictionary.Add throws if two registered types share an id.
            m_Stocks.Add(item.m_Name, item.CreateStock());
        }
    }

    public void Miao()
    {

    }

    public Stock CreateStock(string name)
    {
        for (int i = 0; i < m_Stockbjs.Count; i++)
        {
            if (m_Stockbjs[i].m_Name == name)
            {
                // Returns null when no registered type has this name.
                return m_Stockbjs[i].CreateStock();
            }
        }
        return null;
    }

    /// <summary>
    /// 随机创建一个股票
    /// </summary>
    /// <returns></returns>
    public Stock RandomCreateOne()
    {
        return m_Stockbjs[UnityEngine.Random.Range(0, m_Stockbjs.Count)].CreateStock();
    }


}

public class StockObjBase
{
    public Stock m_Stock;
    public string m_Name;

    public virtual Stock CreateStock()
    {
        return null;
    }

}

public class StockObj<T> : StockObjBase
        where T : new()
{
    public StockObj()
    {
        // T must derive from Stock; otherwise the cast yields null and reading m_ID fails.
        m_Stock = new T() as Stock;
        m_Name = m_Stock.m_ID.ToString();
    }

    public override Stock CreateStock()
    {
        Stock ret = new T() as Stock;
        ret.Init();
        return ret;
    }
}
