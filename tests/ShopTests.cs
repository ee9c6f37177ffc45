/*
 * Tests of the shop screens, run against a booted game host. Each test gets a Commands object from
 * Boot.Start and finds live components through One and Rows. It acts on shop rows either directly
 * or through Commands.Run strings ("click", "scene", "frames", "mouse", "text"), then checks
 * money, inventory counts, the fleet and which rows are active. Reloading with "scene Main" checks
 * what survives a reload: bought-down stock, bought ships, member-only offers.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// Walks every object Commands.Everything yields and returns the first component of type T that
    /// tests true under Unity's object bool. First throws when no object has one.
    /// </summary>
    internal static T One<T>() where T : Component => Commands.Everything().Select(g => g.GetComponent<T>()).First(c => c);

    /// <summary>
    /// The true argument includes inactive children, so rows hidden after a sale or by a filter are
    /// still returned and can be checked through activeSelf.
    /// </summary>
    static T[] Rows<T>(GameObject panel) where T : Component => panel.GetComponentsInChildren<T>(true);

    /// <summary>
    /// Returns 0 when the player has no entry for the type, so "had + 1" style checks work for
    /// items the player never owned.
    /// </summary>
    static int Count(Item.ItemsType type) => Player.Instance.Items.TryGetValue(type, out Item item) ? item.m_Number : 0;

    [Fact]
    public void TheDailyStockStaysAllDayWithWhatWasBoughtAndHasNoBlackMarketWeapon()
    {
        Commands c = Boot.Start();
        Shop shop = One<Shop>();
        CommodityItem[] rows = Rows<CommodityItem>(shop.m_WeaponShopPanel);
        Assert.NotEmpty(rows);
        // Every daily row must hold a Weapon, since IsAssignableFrom fails otherwise, and none may
        // carry the black-market research influence.
        Assert.All(rows, r => Assert.NotEqual(InfluenceMG.INFLUENCE_BLACKMARK, Assert.IsAssignableFrom<Weapon>(r.Item).ResearchInfluence));
        // After one of each is bought: what is left, or the row hidden when none is.
        string[] stock = rows.Select(r => r.m_CommodityID + " " + r.Item.m_Type + " " + (r.Item.m_Number > 1 ? r.Item.m_Number - 1 + "" : "hidden")).ToArray();
        // Money is set high enough that no purchase in the loop is refused, so each row loses
        // exactly one unit.
        Player.Instance.Money = 1000000;
        foreach (CommodityItem row in rows)
        {
            row.onBuyClicked();
        }
        c.Run("click Main.OnQuitClicked");

        c.Run("scene Main");
        rows = Rows<CommodityItem>(One<Shop>().m_WeaponShopPanel);
        // A row that showed 3 before buying must now read "2" in its number text, and a row that
        // had 1 must be inactive after the reload.
        Assert.Equal(stock, rows.Select(r => r.m_CommodityID + " " + r.Item.m_Type + " " + (r.gameObject.activeSelf ? r.m_NumberT.text : "hidden")));
    }

    [Fact]
    public void TabsShowOneShopAndTheFilterShowsAWeaponOnlyWhenItsSizeAndKindAreOn()
    {
        Commands c = Boot.Start();
        Shop shop = One<Shop>();
        // The argument names the panel to open. The expected flags follow the array order weapon,
        // ship, material, water box, so only the ship panel is active.
        c.Run("click MenuTab.OnShopTabClicked m_ShipShopPanel");
        Assert.Equal(new[] { false, true, false, false }, new[] { shop.m_WeaponShopPanel, shop.m_ShipShopPanel, shop.m_MaterialShopPanel, shop.m_WaterBoxShopPanel }.Select(p => p.activeSelf));
        // Switching back makes the filter checks below apply to the weapon panel.
        c.Run("click MenuTab.OnShopTabClicked m_WeaponShopPanel");

        c.Run("text WeaponFilterPanel.m_SmallWeapon false");
        c.Run("text WeaponFilterPanel.m_ENWeapon false");
        CommodityItem[] rows = Rows<CommodityItem>(shop.m_WeaponShopPanel);
        // At least one row must stay visible, so the filter cannot pass by hiding everything.
        Assert.Contains(rows, r => r.gameObject.activeSelf);
        // A row is visible exactly when its weapon is neither small nor energy. A small kinetic
        // gun must be hidden, and a middle kinetic one shown.
        Assert.All(rows, r => Assert.Equal(((Weapon)r.Item).m_Level != Weapon.Level.LEVEL_SMALL && ((Weapon)r.Item).m_DamageType != Weapon.DamageType.TYPE_ENERGY, r.gameObject.activeSelf));
    }

    [Fact]
    public void BuyingAWeaponTakesItsPriceAndOneFromStockAndTooLittleMoneyIsRefused()
    {
        Commands c = Boot.Start();
        // Hidden rows are skipped because a sold-out item cannot be bought.
        CommodityItem row = Rows<CommodityItem>(One<Shop>().m_WeaponShopPanel).First(r => r.gameObject.activeSelf);
        Item.ItemsType type = row.Item.m_Type;
        int stock = row.Item.m_Number, had = Count(type);
        // Money is set to exactly the price, so one purchase leaves 0 and a second must be
        // refused.
        Player.Instance.Money = row.Item.m_Price;

        // Run returns the text logged during the command, so the toast can be matched in it.
        Assert.Contains("[Toast] 已将\"" + row.Item.Name + "\"放入仓库", c.Run("click CommodityItem.onBuyClicked"));
        Assert.Equal(0, Player.Instance.Money);
        Assert.Equal(had + 1, Count(type));
        Assert.Equal(stock - 1, row.Item.m_Number);

        row.onBuyClicked();
        // The direct call logs nothing to a Run result by itself, so one frame is run to collect
        // the refusal toast; stock and count stay as after the first buy.
        Assert.Contains("[Toast] 你钱不够", c.Run("frames 1"));
        Assert.Equal(had + 1, Count(type));
        Assert.Equal(stock - 1, row.Item.m_Number);
    }

    [Fact]
    public void ABoughtShipJoinsTheFleetWithItsPreloadedWeaponsAndIsSaved()
    {
        Commands c = Boot.Start();
        CommodityShip row = Rows<CommodityShip>(One<Shop>().m_ShipShopPanel).First();
        row.onBuyClicked();
        // The assertion relies on the starting money being below the first ship's price, and on
        // the fleet holding only the starting ship.
        Assert.Contains("[Toast] 你钱不够", c.Run("frames 1"));
        Assert.Single(Player.Instance.m_Ships);

        Player.Instance.Money = row.Ship.m_ShipStruct.m_Price;
        row.onBuyClicked();
        Assert.Equal(0, Player.Instance.Money);
        // A bought ship's row is hidden, as each listed ship sells once.
        Assert.False(row.gameObject.activeSelf);
        string[] weapons = row.Ship.GetComponentsInChildren<WeaponSlot>(true).Select(s => s.m_PerloadWeapon).ToArray();
        // At least one slot carries a non-empty preload name, so the comparison after the reload
        // means something.
        Assert.Contains(weapons, w => w != "");

        c.Run("scene Main");
        // Index 1 is the bought ship, appended after the starting ship at index 0.
        Ship bought = Player.Instance.m_Ships[1];
        Assert.Equal(row.Ship.m_PerfabPath, bought.m_PerfabPath);
        // Slot by slot, the mounted weapon's type name must equal the preload string, and an empty
        // slot maps to "".
        Assert.Equal(weapons, bought.GetComponentsInChildren<WeaponSlot>(true).Select(s => s.m_Weapon == null ? "" : s.m_Weapon.m_Type.ToString()));
        Assert.False(Rows<CommodityShip>(One<Shop>().m_ShipShopPanel).First(r => r.m_CommodityID == row.m_CommodityID).gameObject.activeSelf);
    }

    [Fact]
    public void SellingPaysTheDaysPriceForAnItemHalfTheListPriceForAShipAndTheSelectionFollows()
    {
        Commands c = Boot.Start();
        // A second ship is added and selected, so selling the first one must shift the selection
        // down.
        Ship byte1 = Object.Instantiate(Resources.Load<GameObject>("Perfabs/Ships/Common/Byte")).GetComponent<Ship>();
        Player.Instance.addShip(byte1);
        Player.Instance.SelectShip = 1;
        c.Run("click Shop.OnSellClicked true");
        Shop shop = One<Shop>();

        SellItemItem gun = Rows<SellItemItem>(shop.m_WeaponShopPanel).First(r => r.Item.m_Type == Item.ItemsType.WEAPON_SMALL_KINETICS_LIGHT_MACHINE_GUN);
        int price = (int)UtilsGame.GetPrice(gun.Item);
        // The day's price must lie between 15 % and 85 % of the list price. The lower bound is
        // reduced by 1 to allow for the int cast.
        Assert.InRange(price, gun.Item.m_Price * 0.15f - 1, gun.Item.m_Price * 0.85f);
        gun.OnSellClicked();
        // The expected sum assumes the player starts with 300.
        Assert.Equal(300 + price, Player.Instance.Money);
        // One gun remains, so the starting inventory held two of them.
        Assert.Equal(1, Count(Item.ItemsType.WEAPON_SMALL_KINETICS_LIGHT_MACHINE_GUN));

        SellShipItem first = Rows<SellShipItem>(shop.m_ShipShopPanel).First(r => r.Ship is First);
        first.OnSellClicked();
        // A ship sells for half its list price, using integer division.
        Assert.Equal(300 + price + first.Ship.m_ShipStruct.m_Price / 2, Player.Instance.Money);
        Assert.Equal(new[] { byte1 }, Player.Instance.m_Ships);
        // The Byte moved from index 1 to 0, and the selection follows it.
        Assert.Equal(0, Player.Instance.SelectShip);
        // The sale writes the config file, which must now store the shifted selection.
        Assert.Contains("\"SelectShip\":0", File.ReadAllText(Player.Instance.ConfigPath));
        // Selling the selected ship leaves none selected.
        Rows<SellShipItem>(shop.m_ShipShopPanel).First(r => r.Ship == byte1).OnSellClicked();
        // -1 marks no selected ship.
        Assert.Equal(-1, Player.Instance.SelectShip);
    }

    [Fact]
    public void MembersSeeTheNetWorkFriendShopWhoseSalesLeaveTheDailyShopAlone()
    {
        Commands c = Boot.Start();
        Shop shop = One<Shop>();
        // Without membership the water box tab is hidden and its panel has no rows.
        Assert.False(One<MenuTab>().m_WaterBoxB.gameObject.activeSelf);
        Assert.Empty(Rows<CommodityBase>(shop.m_WaterBoxShopPanel));

        // Membership is read when the scene loads, so the scene is reloaded after setting it.
        Commander.Instance.m_Member = 1;
        c.Run("scene Main");
        shop = One<Shop>();
        Assert.True(One<MenuTab>().m_WaterBoxB.gameObject.activeSelf);
        CommodityShip valhalla = Assert.Single(Rows<CommodityShip>(shop.m_WaterBoxShopPanel));
        Assert.Equal("Valhalla", valhalla.Ship.GetType().Name);
        CommodityItem qiqi = Assert.Single(Rows<CommodityItem>(shop.m_WaterBoxShopPanel));
        Assert.Equal(Item.ItemsType.NETFRIEND_WEAPON_MIDDLE_UAV_QIQI_P, qiqi.Item.m_Type);

        Player.Instance.Money = 1000000;
        qiqi.onBuyClicked();
        valhalla.onBuyClicked();
        Assert.Equal(1, Count(Item.ItemsType.NETFRIEND_WEAPON_MIDDLE_UAV_QIQI_P));
        Assert.Equal(valhalla.Ship.m_PerfabPath, Player.Instance.m_Ships[1].m_PerfabPath);
        // Snapshot of every daily row's ID and visibility, taken after both friend-shop purchases.
        string[] daily = Rows<CommodityBase>(shop.m_WeaponShopPanel).Concat(Rows<CommodityBase>(shop.m_ShipShopPanel)).Select(r => r.m_CommodityID + " " + r.gameObject.activeSelf).ToArray();
        c.Run("click Shop.Refresh");
        // After Refresh the daily rows must match the snapshot, so sales in the friend shop
        // changed none of them.
        Assert.Equal(daily, Rows<CommodityBase>(shop.m_WeaponShopPanel).Concat(Rows<CommodityBase>(shop.m_ShipShopPanel)).Select(r => r.m_CommodityID + " " + r.gameObject.activeSelf));
    }

    [Fact]
    public void TheBlindBoxGivesARandomItemFor998()
    {
        Commands c = Boot.Start();
        BlindBox box = One<BlindBox>();
        // One below the 998 price must be refused.
        Player.Instance.Money = 997;
        Assert.Contains("[Toast] 你钱不够啦", c.Run("click BlindBox.OnBuyClicked"));
        // Counts per item type before the successful purchase.
        var items = Player.Instance.Items.ToDictionary(i => i.Key, i => i.Value.m_Number);

        Player.Instance.Money = 998;
        string shown = c.Run("click BlindBox.OnBuyClicked");
        // m_GetItem shows the item the box gave, which drives the expected toast.
        Item got = box.m_GetItem.Item;
        Assert.Contains("[Toast] 惊喜大盲盒：获得\"" + got.Name + "\"一个", shown);
        Assert.Equal(0, Player.Instance.Money);
        // The item's count goes up by one, and a type not owned before enters at 1.
        items[got.m_Type] = items.GetValueOrDefault(got.m_Type) + 1;
        // Comparing whole dictionaries proves no other item's count changed.
        Assert.Equal(items, Player.Instance.Items.ToDictionary(i => i.Key, i => i.Value.m_Number));
    }

    [Fact]
    public void AClickedSlotOfTheDockedShipListsWeaponsOfItsSizeToMountAndTakeOff()
    {
        Commands c = Boot.Start();
        // A middle gun is added that must not be offered for this slot.
        Player.Instance.addItem(Item.ItemsType.WEAPON_MIDDLE_KINETICS_AUTO_GUNNERY, 1);
        Player.Instance.SelectShip = 0;
        WeaponSlot slot = Player.Instance.GetCurrentShip().GetComponentsInChildren<WeaponSlot>().First(s => s.name == "WeaponSlot1");
        c.Run("mouse WeaponSlot1");
        WeaponSwitchPanel panel = One<WeaponSwitchPanel>();
        Assert.True(panel.gameObject.activeSelf);
        // Only the two named items are listed, so the middle gun added above is filtered out by
        // slot size.
        Assert.Equal(new[] { "轻机枪", "长舌炮-38" }, panel.m_ItemList.GetComponentsInChildren<ItemPerviewIcon>().Select(i => i.ItemName.text));

        // Selecting index 1 fills the description panel with that item.
        c.Run("click WeaponSwitchPanel.OnItemClicked 1");
        Assert.Equal("长舌炮-38", panel.m_WeaponDescriptionPanel.GetComponent<WeaponDescriptionPanel>().m_NameL.text);
        c.Run("click WeaponSwitchPanel.OnEquipClicked");
        Assert.Equal(Item.ItemsType.WEAPON_SMALL_KINETICS_TONGUE_38, slot.m_Weapon.m_Type);
        // Equipping takes one from storage. A count of 1 afterwards means the player held two
        // before.
        Assert.Equal(1, Count(Item.ItemsType.WEAPON_SMALL_KINETICS_TONGUE_38));

        c.Run("click WeaponSwitchPanel.OnTakeOffClicked");
        Assert.Null(slot.m_Weapon);
        // Taking off returns the weapon to storage, bringing the count back to 2.
        Assert.Equal(2, Count(Item.ItemsType.WEAPON_SMALL_KINETICS_TONGUE_38));
    }

    [Fact]
    public void BarrageLinesCrossTheShopAndTheVoicePlayerPlaysOneVoice()
    {
        Commands c = Boot.Start();
        // Two frames let the barrage spawn a line under m_BarrageParent.
        c.Frames(2);
        Barrage line = One<Shop>().m_BarrageParent.GetComponentInChildren<Barrage>();
        // The label must no longer show the prefab's placeholder text.
        Assert.NotEqual("m_Text", line.m_Text.text);
        float x = line.transform.position.x;
        c.Frames(1);
        // Lines move left each frame.
        Assert.True(line.transform.position.x < x);
        line.transform.position = new Vector3(-1001, 0, 0);
        c.Frames(2);
        // Past the left edge the line is destroyed, so Unity's bool check on it is false.
        Assert.False(line);

        SoundsPlayer voices = One<SoundsPlayer>();
        for (int i = 0; i < 3; i++)
        {
            // Three stopped sources are added so the check below counts only what Play starts.
            AudioSource voice = new GameObject("Voice").AddComponent<AudioSource>();
            voice.Stop();
            voices.m_Audios.Add(voice);
        }
        voices.Play();
        // Play starts exactly one of the voices.
        Assert.Single(voices.m_Audios, a => a.isPlaying);
    }
}
