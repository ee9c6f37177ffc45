/*
 * Sell-list entry for one of the player's ships. Assigning Ship fills in the name, a half-price
 * label and the preview sprite. Clicking sell credits that half price, destroys the entry, removes
 * the ship from the player and saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class SellShipItem : CommodityBase
{
    public Text m_NameT;
    public Text m_PriceT;

    public Image m_Perview;

    Ship m_CommodityShip;
    public Ship Ship
    {
        get { return m_CommodityShip; }
        set { 
            // A null assignment is ignored, so the previous ship and its labels stay in place.
            if(null == value)
            {
                return;
            }
            m_CommodityShip = value;
            m_NameT.text = m_CommodityShip.m_ShipStruct.m_Name;
            m_PriceT.text = (m_CommodityShip.m_ShipStruct.m_Price/2).ToString();
            this.m_Perview.sprite = m_CommodityShip.GetComponent<SpriteRenderer>().sprite;
            m_Perview.preserveAspect = true;
        }
    }

    public void OnSellClicked()
    {
        // Integer division, as on the label: an odd price rounds down, e.g. 101 pays 50.
        Player.Instance.Money += m_CommodityShip.m_ShipStruct.m_Price/2;
        Destroy(this.gameObject);
        Player.Instance.RemoveShip(m_CommodityShip);
        Player.Instance.save();
    }

    protected override void showDescritionPanel()
    {
        base.showDescritionPanel();
        // The ship is passed on only when the base call left a panel set, and that panel then
        // shows this ship's stats.
        if (m_DescriptionPanel == null)
        {
            return;
        }
        this.m_DescriptionPanel.GetComponent<ShipDescriptionPanel>().Ship = this.m_CommodityShip;
    }
}
