/*
 * Checks the licence screen, the licence book and the gates that fights and the mine put in front
 * of the player. Tests mostly set Player and Commander fields directly, click handlers by name,
 * and read toasts, texts and active flags. Exam results sit in row 4 of DriveLicenseState, one
 * slot each for the move, shot and real-fight exams. One test quits and starts again on the
 * persistent data folder, so a rolled trait has to come back from disk.
 */
using System.IO;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LicenseTests
{
    [Fact]
    public void LicenseScreenShowsTheExamsOfAGradeAndStampsItOnceTheyArePassed()
    {
        Commands commands = Boot.Start();
        // On a fresh profile, grade C stays shut, the shot exam needs the move exam, and the real
        // fight needs both; none of these clicks leaves Main.
        Assert.Contains("[Toast] 先去看看D级吧。", commands.Run("click LicensePanel.OnLicenseCClicked"));
        Assert.Contains("[Toast] 请先完成移动考核", commands.Run("click LicensePanel.OnShotExamninationStart"));
        Assert.Contains("[Toast] 请先完成移动考核和射击考核", commands.Run("click LicensePanel.OnRealFightExaminationStart"));
        Assert.Equal("Main", SceneManager.GetActiveScene().name);

        // The three D exams, each passed from its own scene; the move and the shot exam fast enough to be NIU_BI.
        foreach (string exam in new[] { "Move", "Shot", "RealFight" })
        {
            // The shot handler is spelled Examnination, so the name is built per exam; each exam
            // loads its own scene, such as MoveExaminationD.
            commands.Run("click LicensePanel.On" + exam + (exam == "Shot" ? "Examnination" : "Examination") + "Start");
            Assert.Equal(exam + "ExaminationD", SceneManager.GetActiveScene().name);
            commands.Run("click Examination" + exam + ".OnStart");
            commands.Run("click Examination" + exam + ".OnSucceed");
            commands.Run("scene Main");
        }
        commands.Run("frames 1");
        // Results of 2, 2 and 1 grant LEVEL_D and show only the Good stamp, with only grade D
        // marked as passed.
        Assert.Equal(new[] { 2, 2, 1 }, new[] { Player.Instance.DriveLicenseState[4, 0], Player.Instance.DriveLicenseState[4, 1], Player.Instance.DriveLicenseState[4, 2] });
        Assert.Equal(Driver.DriveLevel.LEVEL_D, Player.Instance.m_DriveLevel);
        LicensePanel panel = Object.FindObjectOfType<LicensePanel>();
        Assert.Equal("已牛逼的完成", panel.m_MoveExamProcess.text);
        Assert.Equal("已牛逼的完成", panel.m_ShotExamProcess.text);
        Assert.Equal("已完成", panel.m_RealFightExmanProcess.text);
        Assert.Equal((false, true, false), (panel.m_NormalLicenseB.gameObject.activeSelf, panel.m_GoodLicenseB.gameObject.activeSelf, panel.m_PerfactLicenseB.gameObject.activeSelf));
        Assert.Equal((true, false), (panel.m_PassD.activeSelf, panel.m_PassC.activeSelf));

        // Grade C opens, B is still locked; C's exams are not taken yet.
        Assert.Contains("[Text] Canvas/LicensePanel/m_Title: C级驾驶许可考试", commands.Run("click LicensePanel.OnLicenseCClicked"));
        Assert.Equal("", panel.m_MoveExamProcess.text);
        Assert.False(panel.m_GoodLicenseB.gameObject.activeSelf);
        Assert.Contains("[Toast] 先去看看C级吧。", commands.Run("click LicensePanel.OnLicenseBClicked"));

        commands.Run("click LicensePanel.OnLicenseDClicked");
        // The book then shows the trait rolled into slot 4 and the mark for a total of 5.
        string shown = commands.Run("click LicensePanel.OnLicenseBookShow");
        Character trait = Commander.Instance.m_Characters[4];
        Assert.Contains("[Text] Canvas/LicenseBook/m_Pass1L: " + trait.m_Name, shown);
        Assert.Contains("[Text] Canvas/LicenseBook/m_Pass2L: 还行", shown);
        Assert.Contains("[Text] Canvas/LicenseBook/m_LevelL: D", shown);
    }

    [Fact]
    public void LicenseBookRollsOneTraitForAGradeOnceItsResultsAddUpToThree()
    {
        Commands commands = Boot.Start();
        Player.Instance.DriveLicenseState[4, 0] = 1;
        Player.Instance.DriveLicenseState[4, 1] = 1;
        // Two results of 1 add up to 2, short of 3, so the book keeps its placeholder text and no
        // trait is rolled.
        Assert.Contains("[Text] Canvas/LicenseBook/m_Pass1L: m_Pass1L", commands.Run("click LicensePanel.OnLicenseBookShow"));
        Assert.Null(Commander.Instance.m_Characters[4]);

        // The third result brings the total to 3, which rolls a trait, gives the mark for a total
        // of 3 and saves the trait's kind to the commander file.
        Player.Instance.DriveLicenseState[4, 2] = 1;
        commands.Run("click LicensePanel.OnLicenseBookShow");
        Character trait = Commander.Instance.m_Characters[4];
        LicenseBook book = Object.FindObjectOfType<LicenseBook>();
        Assert.Equal((trait.m_Name, "随便", "D"), (book.m_Pass1L.text, book.m_Pass2L.text, book.m_LevelL.text));
        Assert.Contains("\"Kind\":\"" + trait.m_Kind + "\"", File.ReadAllText(Commander.Instance.ConfigPath));

        // Better results change the mark, not the trait.
        Player.Instance.DriveLicenseState[4, 0] = 2;
        // With 2, 2 and 2 the total is 6, the highest mark shown here.
        Player.Instance.DriveLicenseState[4, 1] = 2;
        Player.Instance.DriveLicenseState[4, 2] = 2;
        commands.Run("click LicensePanel.OnLicenseBookShow");
        Assert.Same(trait, Commander.Instance.m_Characters[4]);
        Assert.Equal((trait.m_Name, "牛逼"), (book.m_Pass1L.text, book.m_Pass2L.text));
        // A click away from the book closes it; quitting leaves the trait in saved data for the
        // restart.
        commands.Run("mouse 10 10");
        Assert.False(book.gameObject.activeSelf);
        commands.Run("click Main.OnQuitClicked");

        // Starting again on the persistent data folder must bring back a trait of the same kind.
        Scenes.Start(Application.persistentDataPath);
        commands.Frames(1);
        Assert.Contains("[Text] Canvas/LicenseBook/m_Pass1L: " + trait.m_Name, commands.Run("click LicensePanel.OnLicenseBookShow"));
        Assert.Equal(trait.m_Kind, Commander.Instance.m_Characters[4].m_Kind);
    }

    [Fact]
    public void EveryFightEntryNeedsALicenceAndASelectedShip()
    {
        Commands commands = Boot.Start();
        foreach (string entry in new[] { "Main.OnRandomFightClicked", "Main.OnChangedFightClicked", "BattlePanel.OnStartLevel", "MineFiledPanel.OnEntranceTicketClicked", "MineFiledPanel.OnIntoMineFild", "RobbyPanel.OnEnabledClicked" })
        {
            // Each of the six fight and mine entries refuses a player who has no ship.
            Assert.Contains("[Toast] 你没有驾驶船，你可以去船坞看看。", commands.Run("click " + entry));
        }
        // None of those clicks changed scene or took any of the starting 300 money, and no
        // RobbyPanel exists.
        Assert.Equal(("Main", 300, false), (SceneManager.GetActiveScene().name, Player.Instance.Money, Object.FindObjectOfType<RobbyPanel>() != null));
        // Selecting a ship without a licence is refused and leaves no current ship.
        Assert.Contains("[Toast] 你的驾照等级不够，也许你应该去驾驶学院看看！", commands.Run("click ShipSwitchItem.onSelectedClicked"));
        Assert.Null(Player.Instance.GetCurrentShip());

        // A licence without a selected ship is still refused.
        Player.Instance.m_DriveLevel = Driver.DriveLevel.LEVEL_D;
        Assert.Contains("[Toast] 你没有驾驶船，你可以去船坞看看。", commands.Run("click Main.OnRandomFightClicked"));
        commands.Run("click ShipSwitchItem.onSelectedClicked");
        Assert.DoesNotContain("[Toast]", commands.Run("click Main.OnRandomFightClicked"));
        Assert.Equal("RandomFight", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PilotTraitsApplyOnceToEachShipThePlayerFlies()
    {
        Commands commands = Boot.Start();
        // Traits are placed in slots 4, 3 and 0; the selected ship is then expected to have
        // forward and backward multipliers of 1.4 and 1.2.
        Commander.Instance.m_Characters[4] = new Bold();
        Commander.Instance.m_Characters[3] = new Bold();
        Commander.Instance.m_Characters[0] = new Timid();
        Player.Instance.m_DriveLevel = Driver.DriveLevel.LEVEL_D;
        commands.Run("click ShipSwitchItem.onSelectedClicked");
        Ship ship = Player.Instance.GetCurrentShip();
        Assert.Equal(1.4f, ship.VelocityMutiple, 3);
        Assert.Equal(1.2f, ship.BackMoveMutiple, 3);
        // Selecting the same ship again must not apply the traits a second time.
        commands.Run("click ShipSwitchItem.onSelectedClicked");
        Assert.Equal(1.4f, ship.VelocityMutiple, 3);

        commands.Run("click Main.OnRandomFightClicked");
        Ship flown = Player.Instance.GetCurrentShip();
        commands.Run("frames 5");
        // The fight flies a different ship object, the one Control drives, and the same
        // multipliers must hold on it.
        Assert.NotSame(ship, flown);
        Assert.Same(flown, Object.FindObjectOfType<Control>().ControlShp);
        Assert.Equal(1.4f, flown.VelocityMutiple, 3);
        Assert.Equal(1.2f, flown.BackMoveMutiple, 3);
    }
}
