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

        c.Run("click ExaminationMove.OnStart");
        Assert.True(Until(c, () => !exam.enabled, 1500, "W"));
        Assert.True(exam.ShutPanel.SucceedL.gameObject.activeSelf);
        c.Run("scene Main");
        Assert.Equal(new[] { 2, 0, 0 }, LicenceD);
        Assert.Equal(Driver.DriveLevel.LEVEL_NULL, Player.Instance.m_DriveLevel);
    }

    [Fact]
    public void ShotExamFailsOnTimeAndPassesWhenTheTargetsAreDown()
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

        c.Run("click LicensePanel.OnShotExamninationStart");
        exam = One<ExaminationShot>();
        c.Run("click ExaminationShot.OnStart");
        Disarm(exam.TargetObj);
        Me.DamageMultiply = 20;
        c.Run("key W 340");
        Assert.True(Until(c, () => !exam.enabled, 1200, "J"));
        Assert.True(exam.ShutPanel.SucceedL.gameObject.activeSelf);
        c.Run("scene Main");
        Assert.Equal(1, LicenceD[0]);
        Assert.InRange(LicenceD[1], 1, 2);
    }

    [Fact]
    public void RealFightHoldsTimeUntilItsStartAndOutlastedRaisesTheGrade()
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

        c.Run("click ExaminationRealFight.OnStart");
        Disarm(exam.TargetObj);
        Assert.True(Until(c, () => !exam.enabled, 1600));
        Assert.True(exam.ShutPanel.SucceedL.gameObject.activeSelf);
        Assert.False(exam.TargetObj.activeSelf);
        c.Run("scene Main");
        Assert.Equal(new[] { 1, 1, 1 }, LicenceD);
        Assert.Equal(Driver.DriveLevel.LEVEL_D, Player.Instance.m_DriveLevel);
    }
}
