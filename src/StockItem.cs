/*
 * One row of the stock trading list. It shows a stock's name, current price, percent change from
 * the day's price and held/maximum counts, and keeps a pending trade amount that the player edits
 * with four step buttons. A tap steps by 1 or 10, and holding a button repeats with growing steps
 * and speed, driven from Update by the pointer down/up flags. A positive amount means buying and a
 * negative one means selling: the setter stops sales past the held count, and buys are capped at
 * the remaining pool, which FixedUpdate recomputes.
 */
using UnityEngine;
using UnityEngine.UI;

public class StockItem : MonoBehaviour
{
    /// <summary>
    /// Seconds between automatic refreshes of the displayed price and counts.
    /// </summary>
    private const float RefreshCountMax = 1.0f;
    public Text NameL;
    public Text PriceL;
    public Text RateL;
    public Text HaveNumberL;

    public Text OprationNumberL;

    /// <summary>
    /// Last price fetched by UpdateInformation; StockPanel multiplies it by the pending amount to
    /// total the trade.
    /// </summary>
    public float m_PriceNow;

    /// <summary>
    /// Invoked with this row's stock when the row itself is clicked; may be left null.
    /// </summary>
    public UtilsGame.CallbackStock ClickedCallback;

    private int m_OprationNumber = 0;

    /// <summary>
    /// Shares still buyable from the pool (pool maximum minus held); it is 1 until the first
    /// FixedUpdate recomputes it.
    /// </summary>
    private int remainStockNumber = 1;

    public int OprationNumber
    {
        get
        {
            return m_OprationNumber;
        }

        set
        {
            var have = Commander.Instance.GetStockNumber(m_Stock.m_ID.ToString());
            // The lower bound lets the player sell at most what is held, e.g. 30 held allows down
            // to -30; the upper bound is 990,000,000.
            m_OprationNumber = Mathf.Clamp(value, -have, 99 * 10000 * 1000);
        }
    }
    private Stock m_Stock;
    public Stock Stock
    {
        set
        {
            m_Stock = value;
            // Assigning a stock refreshes the labels at once instead of waiting for the one-second
            // timer; the refresh and the amount setter both read the stock, so it must be set
            // before either runs.
            UpdateInformation();
        }
        get
        {
            return m_Stock;
        }
    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

        // The counter resets to zero rather than subtracting, so leftover time past one second is
        // dropped.
        RefreshCount += Time.deltaTime;
        if (RefreshCount > RefreshCountMax)
        {
            RefreshCount = 0.0f;
            UpdateInformation();
        }
        // While any step button is held, m_TimeCount paces the repeats and m_TimeCountAll measures
        // the total hold; releasing every button resets both.
        if (m_LeftFlag || m_LLeftFlag || m_RightFlag || m_RRightFlag)
        {
            m_TimeCount += Time.deltaTime;
            m_TimeCountAll += Time.deltaTime;
        }
        else
        {
            m_TimeCount = 0.0f;
            m_TimeCountAll = 0.0f;
        }
        // Auto-repeat starts after 0.7 s of holding.
        if (m_TimeCount > 0.7)
        {
            if (m_LeftFlag)
            {
                // The step is the base step times the held seconds clamped to 1..10 and truncated,
                // e.g. after 2.5 s the small button moves 2 per repeat and the large one 25.
                OprationNumber -= (int)(1 * Mathf.Clamp(m_TimeCountAll, 1, 10));
            }
            if (m_LLeftFlag)
            {
                OprationNumber -= (int)(10 * Mathf.Clamp(m_TimeCountAll, 1, 10));
            }
            if (m_RightFlag)
            {
                OprationNumber += (int)(1 * Mathf.Clamp(m_TimeCountAll, 1, 10));
            }
            if (m_RRightFlag)
            {
                OprationNumber += (int)(10 * Mathf.Clamp(m_TimeCountAll, 1, 10));
            }
            // The wait shrinks as the hold lengthens: at 0.7 s held the counter drops by 0.23, so
            // the next repeat comes about 0.23 s later; from 3 s on, the 0.001 floor makes it
            // repeat every frame.
            m_TimeCount -= Mathf.Max(0.3f - m_TimeCountAll / 3.0f * 0.3f, 0.001f);
            // Buys can't exceed the remaining pool; the setter already bounds the selling side.
            OprationNumber = Mathf.Min(OprationNumber, remainStockNumber);
            UpdateOprationNumber();
        }
    }

    public void FixedUpdate()
    {
        if (m_Stock != null)
        {
            // Recomputed every physics step, so the buy cap follows holdings changed elsewhere,
            // such as by a confirmed trade.
            remainStockNumber = m_Stock.m_PoolMax - Commander.Instance.GetStockNumber(m_Stock.m_ID.ToString());
        }
    }

    public void UpdateInformation()
    {
        NameL.text = m_Stock.m_Name;
        m_PriceNow = m_Stock.GetPriceNow();
        PriceL.text = "$" + m_PriceNow.ToString("F3");
        // Percent change from the day's reference price, e.g. 100 to 103 gives +3.000%. It is
        // green above zero and red otherwise, including no change.
        float rate = (m_PriceNow - m_Stock.m_ThedayPrice) / m_Stock.m_ThedayPrice * 100.0f;
        if (rate > 0.0f)
        {
            RateL.color = new Vector4(0.0f, 1.0f, 0.0f, 1.0f);
            RateL.text = ("+" + rate.ToString("F3") + "%");
        }
        else
        {
            RateL.color = new Vector4(1.0f, 0.0f, 0.0f, 1.0f);
            RateL.text = (rate.ToString("F3") + "%");
        }
        HaveNumberL.text = Commander.Instance.GetStockNumber(m_Stock.m_ID.ToString()).ToString() + " / " + m_Stock.m_PoolMax;
        OprationNumberL.text = OprationNumber.ToString();
    }

    private void UpdateOprationNumber()
    {
        OprationNumberL.text = OprationNumber.ToString();
    }

    public void ClearOprationNumber()
    {
        OprationNumber = 0;
    }

    public void OnLeftClicked()
    {
        // Decrements need no extra cap, since the setter stops them at minus the held count.
        OprationNumber -= 1;
        UpdateOprationNumber();
    }

    public void OnLLeftClicked()
    {
        OprationNumber -= 10;
        UpdateOprationNumber();
    }

    public void OnRightClicked()
    {
        OprationNumber += 1;
        // Clamp after the setter, because its upper bound is far above the pool size.
        OprationNumber = Mathf.Min(OprationNumber, remainStockNumber);
        UpdateOprationNumber();
    }

    public void OnRRightClicked()
    {
        OprationNumber += 10;
        OprationNumber = Mathf.Min(OprationNumber, remainStockNumber);
        UpdateOprationNumber();
    }

    /// <summary>
    /// The down/up handlers only set hold flags; Update does the repeating.
    /// </summary>
    public void OnRightDown()
    {
        m_RightFlag = true;
    }
    public void OnRightUp()
    {
        m_RightFlag = false;
    }
    public void OnRRightDown()
    {
        m_RRightFlag = true;
    }
    public void OnRRightUp()
    {
        m_RRightFlag = false;
    }
    public void OnLeftDown()
    {
        m_LeftFlag = true;
    }

    public void OnLeftUp()
    {
        m_LeftFlag = false;
    }
    public void OnLLeftDown()
    {
        m_LLeftFlag = true;
    }

    public void OnLLeftUp()
    {
        m_LLeftFlag = false;
    }
    public void OnItemClicked()
    {
        if (ClickedCallback != null)
        {
            ClickedCallback(m_Stock);
        }
    }
    /// <summary>
    /// Hold state for each step button, written by the pointer handlers and read every frame in
    /// Update.
    /// </summary>
    private bool m_LeftFlag = false;
    private bool m_LLeftFlag = false;
    private bool m_RightFlag = false;
    private bool m_RRightFlag = false;
    private float m_TimeCount = 0;
    private float m_TimeCountAll = 0;
    private float RefreshCount = 0;
}
