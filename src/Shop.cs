/*
 * Runs the shop screen in buy or sell mode. In buy mode it builds day-seeded weapon, ship and
 * net-friend stock lists once, then on each pass reshows them and hides what the player's buy
 * records mark as taken. In sell mode it lists the player's own items and ships. Refresh, called
 * by the sell switch and the weapon filter, hides the buy entries and destroys the sell entries
 * before rebuilding the chosen mode. Update keeps the money label current and spawns barrage
 * objects at random intervals.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Shop : MonoBehaviour
{
    /// <summary>
    /// Filled in Awake with m_WelcomZH, m_WelcomEN and m_WelcomJP, in that order.
    /// </summary>
    List<AudioSource> m_Welcoms = new List<AudioSource>();

    public GameObject m_WeaponDescriptionPanel;
    public GameObject m_ShipDescriptionPanel;
    public GameObject m_MaterialDescriptionPanel;

    public GameObject m_WeaponShopPanel;
    public GameObject m_MaterialShopPanel;
    public GameObject m_ShipShopPanel;
    public GameObject m_WaterBoxShopPanel;

    public Text m_MoneyText;

    public GameObject m_CommodityItem;
    public GameObject m_CommodityShip;

    public GameObject m_SellItemItemPerfab;
    public GameObject m_SellShipItemPerfab;

    public Barrage m_BarragePerfab;
    public GameObject m_BarrageParent;

    /// <summary>
    /// Starts at the limit, so the first Update with any positive delta time sends a barrage at
    /// once.
    /// </summary>
    float m_CurrentBarrageSendTime = 3.0f;
    /// <summary>
    /// The current random wait, drawn again from 0 to m_BarrageSendMaxTime after each send.
    /// </summary>
    float m_CurrentBarrageSendMaxTime = 3.0f;
    float m_BarrageSendMaxTime = 3.0f;

    public AudioSource m_WelcomZH;
    public AudioSource m_WelcomEN;
    public AudioSource m_WelcomJP;

    public AudioSource m_BuySound;
    public AudioSource m_SellSound;

    int m_Seed;
    /// <summary>
    /// Holds the weapon count first, then is overwritten with the ship count while the ship list is
    /// built.
    /// </summary>
    int m_CommodityNumber;

    /// <summary>
    /// Built only on the first initShopList; later refreshes just reshow, filter or hide these
    /// entries, so the stock stays fixed while the shop object lives.
    /// </summary>
    List<CommodityItem> m_ItemList = new List<CommodityItem>();
    List<CommodityShip> m_ShipList = new List<CommodityShip>();

    List<GameObject> m_WaterBoxList = new List<GameObject>();

    List<SellItemItem> m_SellItem = new List<SellItemItem>();
    List<SellShipItem> m_SellShips = new List<SellShipItem>();

    public WeaponFilterPanel m_WeaponFilterPanel;

    bool isSell = false;

    private void Awake()
    {
        m_Welcoms.Add(m_WelcomZH);
        m_Welcoms.Add(m_WelcomEN);
        m_Welcoms.Add(m_WelcomJP);
    }

    void Start()
    {
        initShopList();
    }

    void OnEnable()
    {
        // The integer Range excludes its upper bound, so this picks index 0, 1 or 2; Awake has
        // already filled the list.
        m_Welcoms[UnityEngine.Random.Range(0, 3)].Play();
    }

    void Update()
    {
        if(m_MoneyText != null)
        {
            m_MoneyText.text = Player.Instance.Money.ToString();
        }
        m_CurrentBarrageSendTime += Time.deltaTime;
        if (m_CurrentBarrageSendTime > m_CurrentBarrageSendMaxTime)
        {
            m_CurrentBarrageSendTime = 0;
            // The wait can come out as 0, in which case the next frame sends another barrage.
            m_CurrentBarrageSendMaxTime = UnityEngine.Random.Range(0.0f, m_BarrageSendMaxTime);
            Barrage barrage = Instantiate(m_BarragePerfab);
            barrage.transform.SetParent(m_BarrageParent.transform);
        }
    }

    void initShopList()
    {
        m_Seed = UtilsGame.GetSeedToday();
        // Maps the random value r to (r+1)/2*15+7, truncated, so r = 0 gives 14; development mode
        // multiplies the count by 10.
        m_CommodityNumber = (int)((UtilsMath.rand(m_Seed, m_Seed + 1) + 1) / 2f * 15 + 7);

        if (Player.Instance.m_DevelopmentMode)
        {
            m_CommodityNumber = m_CommodityNumber * 10;
        }

        // On a new day seed both buy records are cleared and the new date is saved, so purchases
        // made on an earlier day no longer hide today's stock.
        if (Player.Instance.m_ShopUpdateDate < m_Seed)
        {
            Player.Instance.m_WeaponShopBuyIndices.Clear();
            Player.Instance.m_ShipShopBuyIndices.Clear();
            Player.Instance.m_ShopUpdateDate = m_Seed;
            Player.Instance.save();
        }

        //init item
        if (m_ItemList.Count == 0)
        {
            for (int i = 0; i < m_CommodityNumber; i++)
            {
                // The type is (r+1)/2*26 after WEAPON_BEGIN+1, truncated, so r = 0 picks
                // WEAPON_BEGIN+14; the same seed and index always ask for the same type.
                var type = (Item.ItemsType)(int)((UtilsMath.rand(m_Seed, i) + 1) / 2f * 26f + (int)Item.ItemsType.WEAPON_BEGIN + 1);
                Item item = null;
                item = ItemFactory.Instance.createItem(Item.getItemEnumString(type));
                var weapon = item as Weapon;
                // Items that are not weapons, and weapons with INFLUENCE_BLACKMARK, are skipped,
                // but i still counts up, so the commodity IDs in use can have gaps.
                if (weapon == null || weapon.ResearchInfluence == InfluenceMG.INFLUENCE_BLACKMARK)
                {
                    continue;
                }
                if(item == null)
                {
                    Debug.LogWarning("commodity id = " + (int)type);
                }
                if (weapon != null)
                {
                    // Caps the stock by size at 1 big, 3 middle or 7 small; with r = 0, a small
                    // weapon gets (0+1)/2*7 = 3.5, which truncates to 3, and the count is never
                    // below 1.
                    int num = 1;
                    switch (weapon.m_Level)
                    {
                        case Weapon.Level.LEVEL_BIG:
                            num = 1;
                            break;
                        case Weapon.Level.LEVEL_MIDDLE:
                            num = 3;
                            break;
                        case Weapon.Level.LEVEL_SMALL:
                            num = 7;
                            break;
                    }
                    item.m_Number = Mathf.Max((int)(((UtilsMath.rand(m_Seed, m_CommodityNumber - i) + 1) / 2f * num)), 1);
                }
                // The loop index becomes the commodity ID that the player's buy records refer to.
                m_ItemList.Add(AddItemToPanel(m_WeaponShopPanel, item, i));
            }
        }
        foreach (var item in m_ItemList)
        {
            m_WeaponFilterPanel.CheckFilter(item);
            // Each record packs count*1000 + commodity ID. A value below 1000 means sold out and
            // hides the entry, and 3005 means ID 5 with 3 left. This runs after the filter, so
            // sold-out entries stay hidden even when the filter would show them.
            for (int i = 0; i < Player.Instance.m_WeaponShopBuyIndices.Count; i++)
            {
                if (Player.Instance.m_WeaponShopBuyIndices[i] % 1000 == item.m_CommodityID)
                {
                    if (Player.Instance.m_WeaponShopBuyIndices[i] < 1000)
                    {
                        item.gameObject.SetActive(false);
                    }
                    else
                    {
                        item.Item.m_Number = Player.Instance.m_WeaponShopBuyIndices[i] / 1000;
                        item.m_NumberT.text = item.Item.m_Number.ToString();
                    }
                }
            }
        }
        //init ship
        if (m_ShipList.Count == 0)
        {
            //init base ship
            m_CommodityNumber = (int)((UtilsMath.rand(m_Seed, m_Seed + 1) + 1) / 2f * 5 + 3);
            // The ship count above is (r+1)/2*5+3, so r = 0 gives 5; development mode multiplies
            // it by 100.
            if (Player.Instance.m_DevelopmentMode)
            {
                m_CommodityNumber = m_CommodityNumber * 100;
            }
            var ships = ShipManager.Instance.GetAllShipList();
            for (int i = 0; i < m_CommodityNumber; i++)
            {
                int typenum = ships.Count;
                // Scales r across the ship list, so with 6 ship types r = 0 picks index 3; the
                // same type can be offered more than once.
                int index = (int)((UtilsMath.rand(m_Seed, i) + 1) / 2f * typenum);
                m_ShipList.Add(AddShipToPanel(m_ShipShopPanel, ships[index], i));
            }
        }

        foreach(var item in m_ShipList)
        {
            // Every ship entry is shown first, then any whose ID matches a ship buy record exactly
            // is hidden, since ship records hold no count.
            item.gameObject.SetActive(true);
            for (int i = 0; i < Player.Instance.m_ShipShopBuyIndices.Count; i++)
            {
                if (Player.Instance.m_ShipShopBuyIndices[i] == item.m_CommodityID)
                {
                    item.gameObject.SetActive(false);
                }
            }
        }

        //netwastePerfabs
        if (Commander.Instance.m_Member >= 1)
        {
            // This list is built once, from every prefab in Resources
            // "Perfabs/Ships/NetWorkFriend"; its entries carry ID -1, so no buy record ever hides
            // them.
            if (this.m_WaterBoxList.Count == 0)
            {
                var ships = Resources.LoadAll("Perfabs/Ships/NetWorkFriend");
                foreach (var ship in ships)
                {
                    var shipgo = ship as GameObject;
                    this.m_WaterBoxList.Add(AddShipToPanel(m_WaterBoxShopPanel, shipgo).gameObject);
                }
                // Every net-friend weapon, with a stock of 100.
                for (int i = (int)Item.ItemsType.NETFRIEND_WEAPON_BEGINE + 1; i < (int)Item.ItemsType.NETFRIEND_WEAPON_END; i++)
                {
                    var wastebox = ItemFactory.Instance.createItem(((Item.ItemsType)i).ToString());
                    wastebox.m_Number = 100;
                    this.m_WaterBoxList.Add(AddItemToPanel(m_WaterBoxShopPanel, wastebox).gameObject);
                }
            }
            foreach(var item in m_WaterBoxList)
            {
                // CleanShopItem hid these entries, so they are shown again on each buy-mode pass.
                item.gameObject.SetActive(true);
            }
        }

    }

    /// <summary>
    /// Wires a new buy entry to the weapon description panel and the buy sound. The scale is reset
    /// because SetParent keeps the world transform by default, which can distort the scale inside a
    /// UI panel.
    /// </summary>
    public CommodityItem AddItemToPanel(GameObject panel, Item item, int id = -1)
    {
        CommodityItem commoity = Instantiate(m_CommodityItem).GetComponent<CommodityItem>();
        commoity.Item = item;
        commoity.m_CommodityID = id;
        commoity.OnBuy = OnItemBuyClicked;
        commoity.m_DescriptionPanel = this.m_WeaponDescriptionPanel;
        commoity.transform.SetParent(panel.transform);
        commoity.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        return commoity;
    }

    /// <summary>
    /// The ship prefab is copied and kept inactive, so the copy only supplies display data and does
    /// not act in the scene.
    /// </summary>
    public CommodityShip AddShipToPanel(GameObject panel, GameObject ship, int id = -1)
    {
        CommodityShip commoity = Instantiate(m_CommodityShip).GetComponent<CommodityShip>();
        GameObject shipGameObject = Instantiate(ship);
        if (shipGameObject)
        {
            shipGameObject.SetActive(false);

            commoity.Ship = shipGameObject.GetComponent<Ship>();
            commoity.m_DescriptionPanel = this.m_ShipDescriptionPanel;
            commoity.m_CommodityID = id;
            commoity.transform.SetParent(panel.transform);
            commoity.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }
        return commoity;
    }

    /// <summary>
    /// Builds a fresh sell entry for each player item and ship on every call. Weapons go to the
    /// weapon panel and materials to the material panel, other items keep their default parent, and
    /// weapon entries are then filtered.
    /// </summary>
    private void InitSellShopList()
    {
        foreach(var i in Player.Instance.Items)
        {
            GameObject itemgo = Instantiate(m_SellItemItemPerfab);
            if (itemgo)
            {
                var selltemitem = itemgo.GetComponent<SellItemItem>();
                if (selltemitem)
                {
                    selltemitem.Item = i.Value;
                    selltemitem.OnSell = OnItemSellClicked;
                }
                if(ItemFactory.Instance.IsWeapon(i.Value.m_Type))
                {
                    itemgo.transform.SetParent(m_WeaponShopPanel.transform);
                }
                else if(ItemFactory.Instance.IsMaterial(i.Value.m_Type))
                {
                    itemgo.transform.SetParent(m_MaterialShopPanel.transform);
                }
                itemgo.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                m_SellItem.Add(selltemitem);
                m_WeaponFilterPanel.CheckFilter(selltemitem);
            }
        }
        for (int i = 0; i < Player.Instance.GetNumShips(); i++)
        {
            GameObject shipgo = Instantiate(m_SellShipItemPerfab);
            if (shipgo)
            {
                Ship ship = Player.Instance.GetShip(i);

                var sellshipitem = shipgo.GetComponent<SellShipItem>();
                if (sellshipitem)
                {
                    sellshipitem.Ship = ship;
                    sellshipitem.m_DescriptionPanel = m_ShipDescriptionPanel;
                }
                shipgo.transform.SetParent(m_ShipShopPanel.transform);
                shipgo.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                m_SellShips.Add(sellshipitem);
            }
        }
    }

    /// <summary>
    /// Buy entries are only hidden so initShopList can reuse them, while sell entries are destroyed
    /// and their lists cleared, because InitSellShopList builds them anew each time.
    /// </summary>
    private void CleanShopItem()
    {
        for(int i = 0; i < m_WeaponShopPanel.transform.childCount; i++)
        {
            m_WeaponShopPanel.transform.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < m_ShipShopPanel.transform.childCount; i++)
        {
            m_ShipShopPanel.transform.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < m_WaterBoxShopPanel.transform.childCount; i++)
        {
            m_WaterBoxShopPanel.transform.GetChild(i).gameObject.SetActive(false);
        }
        foreach (var item in m_SellItem)
        {
            if (item)
            {
                Destroy(item.gameObject);
            }
        }
        m_SellItem.Clear();
        foreach (var item in m_SellShips)
        {
            if (item)
            {
                Destroy(item.gameObject);
            }
        }
        m_SellShips.Clear();
    }

    public void OnSellClicked(bool value)
    {
        isSell = value;
        Refresh();
    }

    public void Refresh()
    {
        CleanShopItem();
        // Tints the shop's own Image yellowish in sell mode and white in buy mode, both at 0.8
        // alpha.
        var image = GetComponent<Image>();
        if (isSell)
        {
            InitSellShopList();
            image.color = new Vector4(0.8f, 0.8f, 0.4f, 0.8f);
        }
        else
        {
            initShopList();
            image.color = new Vector4(1, 1, 1, 0.8f);
        }
    }

    public void OnItemSellClicked()
    {
        if (m_SellSound)
        {
            m_SellSound.time = 0.04f;
            m_SellSound.Play();
        }
    }

    public void OnItemBuyClicked()
    {
        if (m_BuySound)
        {
            m_BuySound.Play();
        }
    }
}
