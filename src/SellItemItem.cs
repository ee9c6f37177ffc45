/*
 * Sell entry for a held item: it shows name, count, sell price and picture, and sells units on
 * click or while the button is held. A sale sizes the batch from the shift key and hold time, caps
 * it at the stock, removes the units from the player, pays the price per unit and raises OnSell.
 * Update repeats the sale during a hold at a shrinking interval, and the inherited hover timer
 * opens a weapon description panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;


public class SellItemItem : CommodityBase
{
    public Text m_NameT = null;
    public Text m_PriceT = null;
    public Text m_Number = null;

    public Image m_Perview = null;

    public Callback OnSell = null;


    private Item m_CommodityItem = null;

    private float m_DownTimeCount = 0.0f;
    private bool m_IsDown = false;
    /// <summary>
    /// Total hold time, capped at 3 s; it sets both the batch multiplier and how fast sales repeat.
    /// </summary>
    private float m_DownAllCount = 0.0f;

    public Item Item
    {
        get
        {
            return m_CommodityItem;
        }
        set
        {
            if (value == null)
            {
                return;
            }
            m_CommodityItem = value;

            m_Number.text = m_CommodityItem.m_Number.ToString();
            m_NameT.text = m_CommodityItem.Name;
            // Sell price comes from UtilsGame.GetPrice, truncated to int for display and payment.
            m_PriceT.text = ((int)UtilsGame.GetPrice(m_CommodityItem)).ToString();

            m_Perview.sprite = Resources.Load<Sprite>(m_CommodityItem.Perview);
            m_Perview.preserveAspect = true;


        }


    }


    public void OnSellClicked()
    {
        int number = 1;
        // 按shitf出售 10 个
        if (Input.GetKey(KeyCode.LeftShift))
        {
            // Shift sells up to ten, fewer if less are held.
            number = Mathf.Min(10, m_CommodityItem.m_Number);
        }

        // Since the hold total is capped at 3, the multiplier is 1 to 3: shift held 2.5 s gives 10
        // * 2 = 20, then capped by stock.
        number *= (int)Mathf.Clamp(m_DownAllCount, 1.0f, 10.0f);

        number = Mathf.Min(number, m_CommodityItem.m_Number);

        // Selling the last units removes the row; Destroy is deferred, so the rest of this method
        // still runs.
        if (m_CommodityItem.m_Number <= number)
        {
            Destroy(gameObject);
        }
        Player.Instance.removeItem(m_CommodityItem.m_Type, number);
        
        m_Number.text = m_CommodityItem.m_Number.ToString();
        // Pays per unit sold, using the price at sale time.
        Player.Instance.Money += (int)UtilsGame.GetPrice(m_CommodityItem) * number;

        if (OnSell != null)
        {
            OnSell();
        }
    }

    protected override void Update()
    {
        base.Update();
        // 按下按钮
        if (m_IsDown)
        {
            m_DownTimeCount += Time.deltaTime;
            m_DownAllCount += Time.deltaTime;
            m_DownAllCount = Mathf.Min(m_DownAllCount, 3.0f);
        }
        else
        {
            m_DownTimeCount = 0.0f;
            m_DownAllCount = 0.0f;
        }

        // 按下超过一定时间
        if (m_DownTimeCount > 0.7f)
        {
            this.OnSellClicked();
            // After 0.7 s, each sale pulls the count back by an interval that shrinks with hold
            // time: 0.3 - 0.7 / 3 * 0.3 = 0.23 s at 0.7 s, and 0.03 s once the hold reaches 3 s.
            m_DownTimeCount -= Mathf.Max(0.3f - (m_DownAllCount / 3.0f) * 0.3f, 0.03f);
        }

    }


    // 重写描述面板显示
    protected override void showDescritionPanel()
    {
        base.showDescritionPanel();
        // This null check guards the lookup; the base has already returned early in that case.
        if(m_DescriptionPanel == null)
        {
            return;
        }
        // Non-weapon items pass null.
        m_DescriptionPanel.GetComponent<WeaponDescriptionPanel>().PerviewWeapon = m_CommodityItem as Weapon ;
    }

    // 按钮按下
    public void OnDown()
    {
        m_IsDown = true;
    }

    // 按钮松开
    public void OnUp()
    {
        m_IsDown = false;
    }
}
