/*
 * Drives the stock, lottery and mine screens through the host's command runner and checks both
 * what is shown and what is saved to the profile files. Each test boots a fresh data folder and
 * sets Player and Commander state directly where play would take too long. It then clicks panel
 * handlers by name and runs frames so the UI catches up before it is read. The lottery test
 * rewrites the saved term number and reloads Main so that today's tickets count as the previous
 * term's.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using Host;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class EconomyTests
{
    /// <summary>
    /// Strips any leading or trailing $, % or + before an invariant-culture parse, so "+1.50%"
    /// gives 1.5 and "$12.30" gives 12.3; a minus sign is kept, so "-2%" gives -2.
    /// </summary>
    static float Number(string text) => float.Parse(text.Trim('$', '%', '+'), CultureInfo.InvariantCulture);

    [Fact]
    public void ConfirmTradesStocksAtTheirPriceWithinMoneyAndHoldingsAndSavesBothProfiles()
    {
        Commands c = Boot.Start();
        StockItem item = ShopTests.One<StockPanel>().m_StockItems[0];
        string id = item.Stock.m_ID.ToString();
        Player.Instance.Money = 1000;
        c.Frames(1);
        // Together the two clicks must leave an order of 11 shares, as checked below.
        c.Run("click StockItem.OnRRightClicked");
        c.Run("click StockItem.OnRightClicked");
        Assert.Equal(11, item.OprationNumber);
        c.Frames(1);
        Assert.Contains("[Toast] 交易成功~", c.Run("click StockPanel.OnConfimClicked"));
        // Money is held in whole units, so the cost is checked within a band: at a price of 100
        // the nominal 1100 passes anywhere from 1088 to 1111.
        Assert.InRange(1000 - Player.Instance.Money, 11 * item.m_PriceNow * 0.99f - 1, 11 * item.m_PriceNow * 1.01f);
        Assert.Equal(11, Commander.Instance.GetStockNumber(id));
        // Holdings and money must already be written to their config files, not only held in
        // memory.
        Assert.Contains("\"" + id + "\":11", File.ReadAllText(Commander.Instance.ConfigPath));
        Assert.Contains("\"Money\":" + Player.Instance.Money, File.ReadAllText(Player.Instance.ConfigPath));

        int money = Player.Instance.Money;
        c.Run("click StockItem.OnLLeftClicked");
        c.Run("click StockItem.OnLLeftClicked");
        // The sell order must end at -11, the whole holding, so the sale below empties it.
        Assert.Equal(-11, item.OprationNumber);
        c.Frames(1);
        c.Run("click StockPanel.OnConfimClicked");
        Assert.InRange(Player.Instance.Money - money, 11 * item.m_PriceNow * 0.99f - 1, 11 * item.m_PriceNow * 1.01f);
        Assert.Equal(0, Commander.Instance.GetStockNumber(id));

        // With no money the buy is refused and the holding stays at zero.
        Player.Instance.Money = 0;
        c.Run("click StockItem.OnRightClicked");
        c.Frames(1);
        Assert.Contains("[Toast] 你钱不够~", c.Run("click StockPanel.OnConfimClicked"));
        Assert.Equal(0, Commander.Instance.GetStockNumber(id));
    }

    [Fact]
    public void HistoryShowsSixtyDaysEachMovedFromTheDayBeforeByItsRateThatRisesAndFalls()
    {
        Commands c = Boot.Start();
        StockPanel panel = ShopTests.One<StockPanel>();
        float[] rates = panel.m_StockItems.SelectMany(item =>
        {
            item.OnItemClicked();
            Assert.Equal(item.Stock.m_Name, panel.m_StockName.text);
            Assert.Equal(60, panel.m_History.transform.childCount);
            float[] price = panel.m_HistoryItems.Select(h => Number(h.m_Price.text)).ToArray();
            float[] rate = panel.m_HistoryItems.Select(h => Number(h.m_Scale.text)).ToArray();
            // Rows run newest first, and each price is the next, older price moved by its own
            // rate: an older price of 100 with a rate of 2 gives 102. The oldest of the 60 rows is
            // skipped.
            for (int day = 0; day < 59; day++)
            {
                Assert.Equal(price[day + 1] * (1 + rate[day] / 100), price[day], 0.02f);
            }
            return rate;
        }).ToArray();
        // Across all stocks, at least one daily rate must fall and at least one must rise.
        Assert.Contains(rates, r => r < 0);
        Assert.Contains(rates, r => r > 0);
    }

    [Fact]
    public void ANumberBoughtTodayIsClaimedTomorrowForItsDigitsInPlace()
    {
        Commands c = Boot.Start();
        NumberLine line = ShopTests.One<NumberLine>();
        // The panel shows the draw of the day before today: bought today and moved back a day, the ticket plays in it.
        string draw = ShopTests.One<LotteryLastTermPanel>().m_HitNumberL.text;
        // The first ticket matches the draw in its last three places only: a draw of 1234 gives
        // 2234.
        string three = (draw[0] - '0' + 1) % 10 + draw.Substring(1);
        // The second ticket shifts every digit by five, so 1234 becomes 6789 and no place matches.
        foreach (string ticket in new[] { three, string.Concat(draw.Select(d => (char)('0' + (d - '0' + 5) % 10))) })
        {
            for (int i = 0; i < 4; i++)
            {
                // Clicking a box opens the choice row; a frame later, the choice box with a
                // callback and the wanted digit is clicked for that place.
                line.m_NumberBoxs[i].OnClicked();
                c.Frames(1);
                line.m_ChooseLine.GetComponentsInChildren<NumberBox>().First(b => b.CallbackNumberBoxClicked != null && b.Number == ticket[i] - '0').OnClicked();
            }
            line.OnBuy();
        }
        Assert.Equal(2, Player.Instance.m_LotteryCurTerm.Count);
        JsonData profile = JsonMapper.ToObject(File.ReadAllText(Player.Instance.ConfigPath));
        // Tickets are saved under today's seed; writing the seed back one lower makes the reload
        // treat them as the previous term.
        Assert.Equal(UtilsGame.GetSeedToday(), (int)profile["Lottery"]["CurTermNumber"]);
        profile["Lottery"]["CurTermNumber"] = UtilsGame.GetSeedToday() - 1;
        File.WriteAllText(Player.Instance.ConfigPath, profile.ToJson());

        c.Run("scene Main");
        LastTermNumberItem[] rows = ShopTests.One<LotteryLastTermPanel>().m_LastTermBoughtNumberList.GetComponentsInChildren<LastTermNumberItem>();
        // The three-place ticket keeps its number in the first row, and the no-place ticket shows
        // the no-win label.
        Assert.Equal(new[] { three, "谢谢惠顾" }, new[] { rows[0].m_NumberL.text, rows[1].m_PrizeL.text });
        Assert.Equal("二等奖", rows[0].m_PrizeL.text);
        int money = Player.Instance.Money;
        // Claiming pays the three-place tier once and hides that row's claim button.
        Assert.Contains("[Toast] 你得到了 40000 块钱的奖金！！！", c.Run("click LastTermNumberItem.OnRecivePrize"));
        Assert.Equal(money + 40000, Player.Instance.Money);
        Assert.False(rows[0].m_RecivePrizeB.gameObject.activeSelf);

        c.Run("scene Main");
        // After another reload, only the unclaimed ticket remains in the last-term list.
        Assert.Equal(new[] { int.Parse(rows[1].m_NumberL.text) }, Player.Instance.m_LotteryLastTerm);
    }

    [Fact]
    public void APrizeCountsTheDigitsInPlaceOfFourAndPaysByTier()
    {
        Commands c = Boot.Start();
        LotteryLastTermPanel panel = ShopTests.One<LotteryLastTermPanel>();
        LastTermNumberItem row = Object.Instantiate(panel.m_LastTermItemPerfab);
        string[] tiers = new[] { 5678, 1678, 1278, 1274, 1234 }.Select(n =>
        {
            // Digits are compared in place against 1234: 5678 matches none, 1678 one, 1278 two,
            // 1274 three and 1234 all four.
            row.CheckPrize(n, 1234);
            return row.m_PrizeL.text;
        }).ToArray();
        Assert.Equal(new[] { "谢谢惠顾", "四等奖", "三等奖", "二等奖", "一等奖" }, tiers);
        // Init pads 42 to four digits, and 0042 against 9042 matches in three places.
        row.Init(42, 9042);
        Assert.Equal(new[] { "0042", "二等奖" }, new[] { row.m_NumberL.text, row.m_PrizeL.text });

        int[] paid = new int[5];
        for (int hits = 0; hits < 5; hits++)
        {
            Player.Instance.Money = 0;
            // Each claim first gets an entry in the last-term list; the list ends empty, so every
            // claim removes its entry.
            Player.Instance.m_LotteryLastTerm.Add(hits);
            panel.OnRecivePrize(hits, hits);
            paid[hits] = Player.Instance.Money;
        }
        Assert.Equal(new[] { 0, 200, 3000, 40000, 500000 }, paid);
        Assert.Empty(Player.Instance.m_LotteryLastTerm);
    }

    [Fact]
    public void TheMineTakesItsTicketDigsOreWhileRunningAndLeadsToNo23()
    {
        Commands c = Boot.Start();
        MineFiledPanel mine = ShopTests.One<MineFiledPanel>();
        Assert.Contains("[Toast] 你没有驾驶船", c.Run("click MineFiledPanel.OnEntranceTicketClicked"));
        Player.Instance.m_DriveLevel = Driver.DriveLevel.LEVEL_D;
        Player.Instance.SelectShip = 0;
        // Neither the field nor digging before the fee is paid.
        Assert.Contains("[Toast] 请先支付入场费。", c.Run("click MineFiledPanel.OnIntoMineFild"));
        // Starting to dig before the fee is paid must neither leave Main nor move the timer over a
        // one-second frame.
        string label = mine.m_TimeL.text;
        c.Run("click MineFiledPanel.OnStartDig");
        EngineLoop.RunFrame(1.01f);
        Assert.Equal(("Main", label), (SceneManager.GetActiveScene().name, mine.m_TimeL.text));
        // The fee is 500: one short is refused, while exactly 500 is taken in full and hides the
        // ticket button.
        Player.Instance.Money = 499;
        Assert.Contains("[Toast] 你钱不够~", c.Run("click MineFiledPanel.OnEntranceTicketClicked"));
        Player.Instance.Money = 500;
        c.Run("click MineFiledPanel.OnEntranceTicketClicked");
        Assert.Equal(0, Player.Instance.Money);
        Assert.False(mine.m_EntranceTicketB.gameObject.activeSelf);

        c.Run("click MineFiledPanel.OnStartDig");
        // Frames of a second: one dig each (3.4% finds ore).
        Random.InitState(2);
        // A one-second fixed step makes each frame one dig. The loop stops at the first MATERIAL_
        // item or after 400 frames, and the step is then set back to 0.02.
        Time.fixedDeltaTime = 1.01f;
        for (int i = 0; i < 400 && !Player.Instance.Items.Keys.Any(k => k.ToString().StartsWith("MATERIAL_")); i++)
        {
            EngineLoop.RunFrame(1.01f);
        }
        Time.fixedDeltaTime = 0.02f;
        Item.ItemsType ore = Player.Instance.Items.Keys.First(k => k.ToString().StartsWith("MATERIAL_"));
        Assert.Contains(ore.ToString(), File.ReadAllText(Player.Instance.ConfigPath));
        // Once digging stops, the timer label holds still over another second.
        c.Run("click MineFiledPanel.OnStopDig");
        string time = mine.m_TimeL.text;
        EngineLoop.RunFrame(1.01f);
        Assert.Equal(time, mine.m_TimeL.text);

        c.Run("click MineFiledPanel.OnIntoMineFild");
        Assert.Equal("No23", SceneManager.GetActiveScene().name);
    }
}
