/*
 * Trading screen that builds one StockItem row per StockFactory entry, totals the pending trades
 * and applies them on confirm. FixedUpdate recomputes the net cost from each row's current price
 * and pending amount. OnConfimClicked checks that cost against the player's money, charges it,
 * turns the amounts into holding changes and saves both player and holdings. Clicking a row shows
 * that stock's name, its description and 60 HistoryItem entries.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StockPanel : MonoBehaviour
{
    public GameObject m_CompanyList;
    public StockItem m_StockItemPerfab;
    public List<StockItem> m_StockItems = new List<StockItem>();
    public Text m_AllPriceL;
    public Text m_MoneyL;
    public Text m_Description;
    public Text m_StockName;
    public GameObject m_History;
    public HistoryItem m_HistoryItemPerfab;
    public List<HistoryItem> m_HistoryItems = new List<HistoryItem>();
    private float m_AllPrice = 0.0f;

    // Use this for initialization
    void Start()
    {
        foreach (var item in StockFactory.Instance.m_Stockbjs)
        {
            var stockItem = Instantiate(m_StockItemPerfab);
            // The stock is assigned first, because the row's refresh and amount setter read it.
            stockItem.Stock = item.CreateStock();
            stockItem.transform.SetParent(m_CompanyList.transform);
            // Reset the local scale after reparenting so the row keeps its prefab size under the
            // list.
            stockItem.transform.localScale = new Vector3(1, 1, 1);
            stockItem.ClickedCallback = OnItemClicked;
            
            m_StockItems.Add(stockItem);

        }
    }
    
    // Update is called once per frame
    void Update()
    {

    }

    private void FixedUpdate()
    {
        m_MoneyL.text = "$" + Player.Instance.Money.ToString();
        // The net cost is positive when buying outweighs selling. E.g. buying 10 at 2.5 and
        // selling 4 at 5 gives 25 - 20 = 5, shown in red as -5.00; a net sale shows in green with
        // a plus sign, as money gained.
        m_AllPrice = 0;
        foreach (var item in m_StockItems)
        {
            m_AllPrice += (item.m_PriceNow * item.OprationNumber);
        }
        if (m_AllPrice < 0)
        {
            m_AllPriceL.color = new Vector4(0.0f, 1.0f, 0.0f, 1.0f);
            m_AllPriceL.text = "+" + (-m_AllPrice).ToString("F2");
        }
        else
        {
            m_AllPriceL.color = new Vector4(1.0f, 0.0f, 0.0f, 1.0f);
            m_AllPriceL.text = ((-m_AllPrice).ToString("F2"));
        }
    }

    public void OnConfimClicked()
    {
        // Uses the total from the last FixedUpdate; a net sale is negative and so always passes
        // this check.
        if (m_AllPrice > Player.Instance.Money)
        {
            MessageShow.Instance.Messaage("你钱不够~", new Vector4(1.0f, 0.0f, 0.0f, 1.0f));
            return;
        }
        // The cast truncates toward zero: a cost of 25.7 takes 25, and proceeds of -25.7 add 25.
        Player.Instance.Money -= (int)m_AllPrice;
        foreach (var item in m_StockItems)
        {
            // Rows with no pending amount leave holdings untouched, but every row is still cleared
            // and refreshed.
            if (item.OprationNumber != 0)
            {
                Commander.Instance.AddStockNumber(item.Stock.m_ID.ToString(), item.OprationNumber);
            }
            item.OprationNumber = 0;
            item.UpdateInformation();
        }
        MessageShow.Instance.Messaage("交易成功~", new Vector4(0.0f, 1.0f, 0.0f, 1.0f));
        // Money and holdings are both saved after every confirmed trade.
        Player.Instance.save();
        Commander.Instance.save();
    }

    public void OnItemClicked(Stock stock)
    {
        m_StockName.text = stock.m_Name;
        m_Description.text = stock.m_Describe;
        // The 60 history entries are created on the first click and reused afterward; every click
        // re-initializes all 60 with the chosen stock and their index.
        if (m_HistoryItems.Count < 60)
        {
            for (int i = 0; i < 60; i++)
            {
                var item = Instantiate(m_HistoryItemPerfab);
                item.transform.SetParent(m_History.transform);
                item.transform.localScale = new Vector3(1, 1, 1);
                m_HistoryItems.Add(item);
            }
        }

        for (int i = 0; i < 60; i++)
        {
            m_HistoryItems[i].Init(stock, i);
        }
    }
}
