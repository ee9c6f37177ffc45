/*
 * Shop entry for a single ship: it shows the ship's name, price, sprite and one of five
 * license-level tags, and buys the ship once. A purchase checks and charges the price, hands the
 * ship to the player, records this entry's ID among bought ship entries, hides the entry, equips
 * each weapon slot's preloaded weapon and saves the player. The inherited hover timer opens a ship
 * description panel for the same ship.
 */
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine;


public class CommodityShip : CommodityBase
{
    public Text m_NameT = null;
    public Text m_PriceT = null;

    public Image m_Perview = null;

    public Image m_LevelTagD = null;
    public Image m_LevelTagC = null;
    public Image m_LevelTagB = null;
    public Image m_LevelTagA = null;
    public Image m_LevelTagAP = null;

    private Ship m_CommodityShip = null;

    public Ship Ship
    {
        get
        {
            return m_CommodityShip;
        }
        set
        {
            // Null is ignored, keeping the previously shown ship.
            if(null == value)
            {
                return;
            }
            m_CommodityShip = value;

            m_NameT.text = m_CommodityShip.m_ShipStruct.m_Name;
            m_PriceT.text = m_CommodityShip.m_ShipStruct.m_Price.ToString();

            // Reuses the sprite already on the ship's SpriteRenderer rather than loading one.
            m_Perview.sprite = m_CommodityShip.GetComponent<SpriteRenderer>().sprite;
            m_Perview.preserveAspect = true;

            // All five tags are hidden first so exactly one remains for a known level, or none for
            // any other value.
            m_LevelTagD.gameObject.SetActive(false);
            m_LevelTagC.gameObject.SetActive(false);
            m_LevelTagB.gameObject.SetActive(false);
            m_LevelTagA.gameObject.SetActive(false);
            m_LevelTagAP.gameObject.SetActive(false);



            switch (m_CommodityShip.m_ShipStruct.m_LicenseLevel)
            {
                case Driver.DriveLevel.LEVEL_D:
                    m_LevelTagD.gameObject.SetActive(true);
                    break;
                case Driver.DriveLevel.LEVEL_C:
                    m_LevelTagC.gameObject.SetActive(true);
                    break;
                case Driver.DriveLevel.LEVEL_B:
                    m_LevelTagB.gameObject.SetActive(true);
                    break;
                case Driver.DriveLevel.LEVEL_A:
                    m_LevelTagA.gameObject.SetActive(true);
                    break;
                case Driver.DriveLevel.LEVEL_AP:
                    m_LevelTagAP.gameObject.SetActive(true);
                    break;
                default:
                    break;
            }
           

        }
    }


    public override void onBuyClicked()
    {
        // Only money is checked; there is no stock, since a ship is sold once.
        if (Player.Instance.Money < this.Ship.m_ShipStruct.m_Price)
        {
            MessageShow.Instance.Messaage("你钱不够");
            return;
        }
        Player.Instance.Money -= this.Ship.m_ShipStruct.m_Price;
        Player.Instance.addShip(m_CommodityShip);
        MessageShow.Instance.Messaage("已将\"" + m_CommodityShip.m_ShipStruct.m_Name + "\"放入船坞");

        // Entry ID is kept so the player's purchase of this entry is recorded.
        Player.Instance.m_ShipShopBuyIndices.Add(m_CommodityID);
        
        // Hiding the entry stops a second purchase.
        gameObject.SetActive(false);


        // Each weapon slot equips its preloaded weapon after the ship has been added to the
        // player.
        for (int i = 0; i < m_CommodityShip.m_WeaponSlots.Count; i++)
        {
            m_CommodityShip.m_WeaponSlots[i].equipPerloadWeapon();
        }

        // 保存数据
        Player.Instance.save();
    }


    // 重写描述面板显示
    protected override void showDescritionPanel()
    {
        base.showDescritionPanel();
        // Hands the ship to the panel after the base has positioned and shown it.
        m_DescriptionPanel.GetComponent<ShipDescriptionPanel>().Ship = m_CommodityShip;
    }

}
