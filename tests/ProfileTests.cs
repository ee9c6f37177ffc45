using Host;
using Xunit;

public class ProfileTests
{
    [Fact]
    public void FirstStartMakesTheProfileAndQuitSavesItForTheNextLoad()
    {
        Commands commands = Boot.Start();
        Player player = Player.Instance;
        Assert.Equal(300, player.Money);
        Assert.Single(player.m_Ships);
        Assert.IsType<First>(player.m_Ships[0]);
        Assert.Equal(2, player.Items[Item.ItemsType.WEAPON_SMALL_KINETICS_LIGHT_MACHINE_GUN].m_Number);
        Assert.Equal(2, player.Items[Item.ItemsType.WEAPON_SMALL_KINETICS_TONGUE_38].m_Number);

        player.Money = 123;
        player.DriveLicenseState[4, 1] = 2;
        player.m_LotteryCurTermNumber = UtilsGame.GetSeedToday();
        player.m_LotteryCurTerm.Add(4321);
        player.addItem(Item.ItemsType.MATERIAL_ORE_FE, 5);
        Assert.Equal("", commands.Run("click Main.OnQuitClicked"));

        commands.Run("scene Main");
        player = Player.Instance;
        Assert.Equal(123, player.Money);
        Assert.Equal(2, player.DriveLicenseState[4, 1]);
        Assert.Equal(new[] { 4321 }, player.m_LotteryCurTerm);
        Assert.Equal(5, player.Items[Item.ItemsType.MATERIAL_ORE_FE].m_Number);
        Assert.IsType<First>(Assert.Single(player.m_Ships));
    }
}
