/*
 * Checks that the player and commander profiles are created on a first start, written to their
 * config files on quit or scene change, and read back on a later load. It also covers the actor,
 * settings and log panels that change these profiles. The player's data comes back when the Main
 * scene loads. The commander comes back when Scenes.Start runs again, which the tests use to stand
 * for a fresh launch.
 */
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ProfileTests
{
    [Fact]
    public void FirstStartMakesTheProfileAndQuitSavesItForTheNextLoad()
    {
        Commands commands = Boot.Start();
        Player player = Player.Instance;
        // First-start defaults: 300 money, a single First ship, two of each starting weapon, and
        // every character slot empty.
        Assert.Equal(300, player.Money);
        Assert.Single(player.m_Ships);
        Assert.IsType<First>(player.m_Ships[0]);
        Assert.Equal(2, player.Items[Item.ItemsType.WEAPON_SMALL_KINETICS_LIGHT_MACHINE_GUN].m_Number);
        Assert.Equal(2, player.Items[Item.ItemsType.WEAPON_SMALL_KINETICS_TONGUE_38].m_Number);
        Commander commander = Commander.Instance;
        Assert.True(File.Exists(commander.ConfigPath));
        Assert.All(commander.m_Characters, Assert.Null);

        player.Money = 123;
        player.DriveLicenseState[4, 1] = 2;
        player.m_LotteryCurTermNumber = UtilsGame.GetSeedToday();
        player.m_LotteryCurTerm.Add(4321);
        player.addItem(Item.ItemsType.MATERIAL_ORE_FE, 5);
        commander.m_Name = "Ada";
        commander.m_Member = 1;
        commander.m_Characters[2] = new Calm();
        // Stock changes add up: 30 then -10 leaves 20, which is checked after the reload; a name
        // never touched reads 0.
        commander.AddStockNumber("LuanShu", 30);
        commander.AddStockNumber("LuanShu", -10);
        // An empty result means quitting produced no toast or error text.
        Assert.Equal("", commands.Run("click Main.OnQuitClicked"));

        commands.Run("scene Main");
        // Instance is read again after the scene load instead of reusing the earlier reference.
        player = Player.Instance;
        Assert.Equal(123, player.Money);
        Assert.Equal(2, player.DriveLicenseState[4, 1]);
        Assert.Equal(new[] { 4321 }, player.m_LotteryCurTerm);
        Assert.Equal(5, player.Items[Item.ItemsType.MATERIAL_ORE_FE].m_Number);
        Assert.IsType<First>(Assert.Single(player.m_Ships));

        // The next start loads the commander back from its file.
        Scenes.Start(Application.persistentDataPath);
        Assert.NotSame(commander, Commander.Instance);
        Assert.Equal(("Ada", commander.m_ID, 1), (Commander.Instance.m_Name, Commander.Instance.m_ID, Commander.Instance.m_Member));
        Assert.IsType<Calm>(Commander.Instance.m_Characters[2]);
        // Only slot 2 was filled, so every other slot stays null, four of them here.
        Assert.Equal(4, Commander.Instance.m_Characters.Count(c => c == null));
        Assert.Equal(20, Commander.Instance.GetStockNumber("LuanShu"));
        Assert.Equal(0, Commander.Instance.GetStockNumber("TenXun"));

        // A save cut off to nothing starts over as a first start, and saves again.
        File.WriteAllText(Player.Instance.ConfigPath, "");
        commands.Run("scene Main");
        Assert.IsType<First>(Assert.Single(Player.Instance.m_Ships));
        Assert.Equal("", commands.Run("click Main.OnQuitClicked"));
        Assert.Contains("Perfabs/Ships/Common/First", File.ReadAllText(Player.Instance.ConfigPath));
    }

    [Fact]
    public void SwitchingSceneSavesThePlayerAndTheNewSceneLoadsIt()
    {
        Commands commands = Boot.Start();
        commands.Run("click Main.OnQuitClicked");
        Player.Instance.Money = 77;
        // Starting the examination switches scenes, and the switch writes Money 77 into the JSON
        // file.
        commands.Run("click LicensePanel.OnMoveExaminationStart");
        Assert.Equal("MoveExaminationD", SceneManager.GetActiveScene().name);
        Assert.Contains("\"Money\":77", File.ReadAllText(Player.Instance.ConfigPath));
        Assert.Equal(77, Player.Instance.Money);
        Assert.IsType<First>(Assert.Single(Player.Instance.m_Ships));
    }

    [Fact]
    public void ActorPanelShowsTheCommanderAndARenameIsSavedForTheNextStart()
    {
        Commands commands = Boot.Start();
        string shown = commands.Run("click ActorPanel.SetActive true");
        // A new commander shows the default name label, no drive level and the default character
        // text.
        Assert.Contains("[Text] Canvas/ActorPanel/m_Name2/Text: 指挥官", shown);
        Assert.Contains("[Text] Canvas/ActorPanel/m_ID: " + Commander.Instance.m_ID, shown);
        Assert.Contains("[Text] Canvas/ActorPanel/m_DriveLevel: LEVEL_NULL", shown);
        Assert.Contains("[Text] Canvas/ActorPanel/m_CharacterL: 一个普通的人", shown);

        // Shown again, the panel reads the commander afresh.
        Commander.Instance.m_Characters[1] = new Timid();
        Commander.Instance.m_Characters[4] = new Bold();
        Player.Instance.m_DriveLevel = Driver.DriveLevel.LEVEL_D;
        commands.Run("click ActorPanel.SetActive false");
        shown = commands.Run("click ActorPanel.SetActive true");
        Assert.Contains("[Text] Canvas/ActorPanel/m_DriveLevel: LEVEL_D", shown);
        // The character text now combines the traits put in slots 1 and 4.
        Assert.Contains("[Text] Canvas/ActorPanel/m_CharacterL: 一个时不时胆小的,时而胆大的人", shown);

        // Typing in the name field renames the commander and toasts the new name. Scenes.Start
        // then reloads the commander from file to prove the name was saved.
        Assert.Contains("[Toast] 你使用 \"Ada Lovelace\" 这个新的名字开始了新的生活!", commands.Run("text ActorPanel.m_Name2 Ada Lovelace"));
        Scenes.Start(Application.persistentDataPath);
        shown = commands.Run("click ActorPanel.SetActive true");
        Assert.Contains("[Text] Canvas/ActorPanel/m_Name2/Text: Ada Lovelace", shown);
        Assert.Contains("[Text] Canvas/ActorPanel/m_CharacterL: 一个时不时胆小的,时而胆大的人", shown);
    }

    [Fact]
    public void SettingsApplyOnConfirmAndTheNextStartKeepsThem()
    {
        Commands commands = Boot.Start();
        Canvas canvas = Object.FindObjectOfType<Canvas>();
        Assert.Equal(2, canvas.scaleFactor);
        commands.Run("text SettingPanel.UIScaler 0.75");
        commands.Frames(1);
        // A typed scale does nothing until Confirm is clicked.
        Assert.Equal(2, canvas.scaleFactor);
        commands.Run("click SettingPanel.OnConfrimClicked");
        commands.Frames(1);
        Assert.Equal(0.75f, canvas.scaleFactor);
        commands.Run("text SettingPanel.AudioToggle true");
        commands.Run("text SettingPanel.EasyOpration true");
        // Setting the audio toggle on pauses the listener, which is why OpenAudio is saved as
        // false.
        Assert.True(AudioListener.pause);
        commands.Run("text SettingPanel.FullScreen false");
        // Leaving full screen gives a window 720 pixels high.
        Assert.Equal((false, 720), (Screen.fullScreen, Screen.height));
        commands.Run("click Main.OnQuitClicked");

        Scenes.Start(Application.persistentDataPath);
        commands.Frames(1);
        Assert.Equal(0.75f, Object.FindObjectOfType<Canvas>().scaleFactor);
        Assert.Equal((false, true, true), (Player.Instance.OpenAudio, Player.Instance.m_EasyOperation, Toggle("AudioToggle").isOn));
        Assert.True(Toggle("EasyOpration").isOn);
        Assert.False(Toggle("FullScreen").isOn);

        commands.Run("text SettingPanel.FullScreen true");
        commands.Run("click SettingPanel.OnUIScaleReset");
        commands.Frames(1);
        // Reset stores -1 as the scale. The factor then comes from the screen height, which gives
        // 2 at full screen.
        Assert.Equal((true, -1f, 2f), (Screen.fullScreen, Player.Instance.m_UIScale, Object.FindObjectOfType<Canvas>().scaleFactor));
        // Automatic scale on a 720 pixel high window: 1080 / 720.
        commands.Run("text SettingPanel.FullScreen false");
        commands.Frames(1);
        Assert.Equal(1.5f, Object.FindObjectOfType<Canvas>().scaleFactor);
    }

    [Fact]
    public void LogsPanelShowsTheTypedLineAndItsWordsChangeTheProfile()
    {
        Commands commands = Boot.Start();
        // Setting the command field's text submits the line: it is toasted and logged, and the
        // field is cleared.
        string shown = commands.Run("text LogsPanel.m_Command hello pilots");
        Assert.Contains("[Toast] hello pilots", shown);
        Assert.Contains("[Text] Canvas/LogsPanel/m_MessageParent/Text(Clone): hello pilots", shown);
        LogsPanel logs = Object.FindObjectOfType<LogsPanel>();
        Assert.Equal("", logs.m_Command.text);

        // Words are case-sensitive: "addmoney" leaves 300, while "AddMoney" gives 1,000,000.
        commands.Run("text LogsPanel.m_Command addmoney");
        Assert.Equal(300, Player.Instance.Money);
        commands.Run("text LogsPanel.m_Command AddMoney");
        Assert.Equal(1000000, Player.Instance.Money);
        commands.Run("text LogsPanel.m_Command ClearMoney");
        Assert.Equal(0, Player.Instance.Money);
        // These four words raise the licence to LEVEL_AP and the battle level to 10, and turn on
        // membership and development mode.
        foreach (string word in new[] { "MaxDriveLicense", "MaxBattleLevel", "BecomeMember", "OpenDevelopmentMode" })
        {
            commands.Run("text LogsPanel.m_Command " + word);
        }
        Assert.Equal((Driver.DriveLevel.LEVEL_AP, 10, true), (Player.Instance.m_DriveLevel, Player.Instance.m_BattleLevel, Player.Instance.m_DevelopmentMode));
        Assert.Equal(1, Commander.Instance.m_Member);

        // The toasts fade out in 2 s, the panel hides after 5 s.
        EngineLoop.RunFrame(1f);
        EngineLoop.RunFrame(1.5f);
        // After 2.5 s the toasts are gone, but the panel stays up until more than 5 s have passed,
        // here 5.5 s in all.
        Assert.Empty(Object.FindObjectsOfType<Message>());
        Assert.True(logs.m_Panel.activeSelf);
        EngineLoop.RunFrame(1.5f);
        EngineLoop.RunFrame(1.5f);
        Assert.False(logs.m_Panel.activeSelf);
    }

    /// <summary>
    /// Finds the first object by name, including inactive ones if Everything returns them, and
    /// takes its Toggle.
    /// </summary>
    static Toggle Toggle(string name) => Commands.Everything().First(g => g.name == name).GetComponent<Toggle>();
}
