using System.Linq;
using Host;
using UnityEngine;
using Xunit;
using static BattleTests;

public class ExamTests
{
    static int[] LicenceD => new[] { Player.Instance.DriveLicenseState[4, 0], Player.Instance.DriveLicenseState[4, 1], Player.Instance.DriveLicenseState[4, 2] };

    [Fact]
    public void MoveExamWaitsForItsStartThenPassesAtTheDestinationAndIsSaved()
    {
        Commands c = Boot.Start();
        c.Run("click LicensePanel.OnMoveExaminationStart");
        ExaminationMove exam = One<ExaminationMove>();
        c.Run("key W 50");
        Assert.Equal(Vector3.zero, Me.transform.position);
        Assert.False(One<Control>().enabled || One<Control>().m_AndroidControlePanel.activeSelf);

        // Up the lane, a right turn of 90 degrees, on to the destination.
        c.Run("click ExaminationMove.OnStart");
        c.Run("key W 200");
        c.Run("key D 33");
        Assert.True(Until(c, () => !exam.enabled, 500, "W"));
        Assert.True(exam.ShutPanel.SucceedL.gameObject.activeSelf);
        c.Run("scene Main");
        Assert.Equal(new[] { 2, 0, 0 }, LicenceD);
        Assert.Equal(Driver.DriveLevel.LEVEL_NULL, Player.Instance.m_DriveLevel);
    }

    // The lane's walls have no body: they stop the ship, and each new crash counts; the third fails the exam.
    [Fact]
    public void MoveExamWallsStopTheShipAndTheThirdCrashFails()
    {
        Commands c = Boot.Start();
        c.Run("click LicensePanel.OnMoveExaminationStart");
        ExaminationMove exam = One<ExaminationMove>();
        c.Run("click ExaminationMove.OnStart");
        Assert.EndsWith("m_CollisionCountL: 1/3", c.Run("key W 400").Split('\n').First(l => l.Contains("m_CollisionCountL")));
        Assert.InRange(Me.transform.position.y, 20, 22);
        Assert.True(Me.GetComponent<Rigidbody2D>().velocity.y < 0.1f);
        c.Run("key S 100");
        c.Run("key W 150");
        c.Run("key S 100");
        Assert.Contains("LevelShutPanel/LoseL", c.Run("key W 150"));
        Assert.Equal("3/3", exam.m_CollisionCountL.text);
        // The lost exam is not passed by reaching the destination after all.
        Me.transform.position = exam.m_Destination.transform.position;
        c.Frames(2);
        Assert.False(exam.ShutPanel.SucceedL.gameObject.activeSelf);
        Assert.Equal(new[] { 0, 0, 0 }, LicenceD);
    }

    [Fact]
    public void ShotExamFailsOnTime()
    {
        Commands c = Pilot();
        Player.Instance.DriveLicenseState[4, 0] = 1;
        Player.Instance.save();
        c.Run("click LicensePanel.OnShotExamninationStart");
        ExaminationShot exam = One<ExaminationShot>();
        c.Run("click ExaminationShot.OnStart");
        c.Frames(1520);
        Assert.True(exam.ShutPanel.LoseL.gameObject.activeSelf);
        Assert.Equal(Color.red, exam.m_TimeCountL.color);
        c.Run("scene Main");
        Assert.Equal(new[] { 1, 0, 0 }, LicenceD);
    }

    // From a fresh profile, by play alone: the starting weapons fitted, the three D exams passed, then campaign level 1 won.
    [Fact]
    public void ANewPilotEarnsTheDLicenceAndWinsTheFirstLevelByPlay()
    {
        Commands c = Boot.Start();
        foreach (string fit in new[] { "WeaponSlot1 1", "WeaponSlot2 1", "WeaponSlotLeft 0", "WeaponSlotRight 0" })
        {
            c.Run("mouse " + fit.Split(' ')[0]);
            c.Run("click WeaponSwitchPanel.OnItemClicked " + fit.Split(' ')[1]);
            c.Run("click WeaponSwitchPanel.OnEquipClicked");
        }
        string[][] plays =
        {
            new[] { "click LicensePanel.OnMoveExaminationStart", "click ExaminationMove.OnStart", "key W 200", "key D 33", "key W 500" },
            // The nearer target first, then closer in to the second, the skill's wing guns on.
            new[] { "click LicensePanel.OnShotExamninationStart", "click ExaminationShot.OnStart", "key W 170", "key Space 1", "key J 400", "key W 60", "key J 800" },
            // Turned away, the Bytes are outrun until the time is up.
            new[] { "click LicensePanel.OnRealFightExaminationStart", "click ExaminationRealFight.OnStart", "key A 75", "key W 1500" },
            new[] { "click ShipSwitchItem.onSelectedClicked", "click BattlePanel.OnStartLevel", "key W 200", "key Space 1", "key J 1500" },
        };
        foreach (string[] play in plays)
        {
            string shown = string.Concat(play.Select(c.Run));
            Assert.True(shown.Contains("LevelShutPanel/SucceedL"), play[0] + shown);
            c.Run("scene Main");
        }
        Assert.Equal(Driver.DriveLevel.LEVEL_D, Player.Instance.m_DriveLevel);
        Assert.Equal(2, Player.Instance.m_BattleLevel);
    }

    // With the D licence, the C exams flown in the scene's AmyDonkey, then the B exams in its Valhalla, each passed by play.
    [Fact]
    public void CAndBLicencesAreEarnedByPlayInTheExamsOwnShips()
    {
        Commands c = Pilot();
        Player.Instance.DriveLicenseState[4, 0] = Player.Instance.DriveLicenseState[4, 1] = Player.Instance.DriveLicenseState[4, 2] = 1;
        Player.Instance.save();
        string[][] plays =
        {
            // The cargo stone pushed straight up the lane; the still Cat from close in; three Firsts outlasted behind the skill's shield.
            new[] { "C", "Move", "key W 1000" },
            new[] { "C", "Shot", "key W 100", "key J 1300" },
            new[] { "C", "RealFight", "frames 250", "key Space 1", "key J 1300" },
            // The big ship eased round the turn; its drones launched at the targets; backing off while they fight.
            new[] { "B", "Move", "key W 150", "frames 150", "key W 100", "frames 50", "key D 115", "key W 515" },
            new[] { "B", "Shot", "key K 1500" },
            new[] { "B", "RealFight", "key K 100", "key S 200", "key K 100", "key S 200", "key K 100", "key S 200", "key K 100", "key S 200", "key K 100", "key S 200", "key K 100", "key S 200" },
        };
        foreach (string[] play in plays)
        {
            c.Run("click LicensePanel.OnLicense" + play[0] + "Clicked");
            string method = play[1] == "Shot" ? "OnShotExamninationStart" : "On" + play[1] + "ExaminationStart";
            string shown = c.Run("click LicensePanel." + method) + c.Run("click Examination" + play[1] + ".OnStart");
            Assert.Equal(play[0] == "C" ? "AmyDonkey" : "Valhalla", Me.GetType().Name);
            shown += string.Concat(play.Skip(2).Select(c.Run));
            Assert.True(shown.Contains("LevelShutPanel/SucceedL"), string.Join(" ", play));
            c.Run("scene Main");
        }
        Assert.Equal(Driver.DriveLevel.LEVEL_B, Player.Instance.m_DriveLevel);
        Assert.Single(Player.Instance.m_Ships);
    }

    [Fact]
    public void RealFightHoldsTimeUntilItsStartAndIsLostWithTheShip()
    {
        Commands c = Pilot();
        Player.Instance.m_DriveLevel = Driver.DriveLevel.LEVEL_NULL;
        Player.Instance.DriveLicenseState[4, 0] = Player.Instance.DriveLicenseState[4, 1] = 1;
        Player.Instance.save();
        c.Run("click LicensePanel.OnRealFightExaminationStart");
        ExaminationRealFight exam = One<ExaminationRealFight>();
        Vector3 enemy = exam.TargetObj.transform.GetChild(0).position;
        c.Frames(50);
        Assert.Equal(enemy, exam.TargetObj.transform.GetChild(0).position);

        // Waiting where it was born, the First is caught by both Bytes.
        c.Run("click ExaminationRealFight.OnStart");
        Assert.True(Until(c, () => !exam.enabled, 1600));
        Assert.True(exam.ShutPanel.LoseL.gameObject.activeSelf);
        c.Run("scene Main");
        Assert.Equal(new[] { 1, 1, 0 }, LicenceD);
        Assert.Equal(Driver.DriveLevel.LEVEL_NULL, Player.Instance.m_DriveLevel);
    }
}
