/*
 * Exercises battles end to end through the host's command runner: each test boots the game,
 * readies a profile on Player.Instance, starts a fight by clicking through panels, steps frames,
 * and asserts on the printed [Text] and [Toast] lines and on live objects. Pilot, Start and Alone
 * build the usual starting point. Until then drives the player's ship frame by frame, holding a
 * fire key and optionally steering at the nearest hostile ship. Results that reach the profile,
 * such as money, items and the unlocked level, are checked only after "scene Main" leaves the
 * battle.
 */
using System;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class BattleTests
{
    // A new profile as a player readies it: two Tongue-38 fitted through the slot panel, the D licence, the First selected.
    internal static Commands Pilot(int battleLevel = 1)
    {
        Commands c = Boot.Start();
        foreach (string slot in new[] { "WeaponSlot1", "WeaponSlot2" })
        {
            c.Run("mouse " + slot);
            // Item index 1 of the switch panel is taken for each slot, so both slots get the same
            // kind of weapon, which the group screen test counts as two rows.
            c.Run("click WeaponSwitchPanel.OnItemClicked 1");
            c.Run("click WeaponSwitchPanel.OnEquipClicked");
        }
        Player.Instance.m_DriveLevel = Driver.DriveLevel.LEVEL_D;
        // battleLevel is the highest campaign level the profile may start; with the default 1,
        // BattlePanel refuses level 2 with a toast.
        Player.Instance.m_BattleLevel = battleLevel;
        Player.Instance.save();
        c.Run("click ShipSwitchItem.onSelectedClicked");
        return c;
    }

    /// <summary>
    /// Returns whichever object of type T the lookup finds first, or null when there is none.
    /// </summary>
    internal static T One<T>() where T : Object => Object.FindObjectOfType<T>();
    /// <summary>
    /// Read anew from Control on each use rather than kept, so it follows the ship the player flies
    /// now.
    /// </summary>
    internal static Ship Me => One<Control>().ControlShp;
    internal static Ship[] Ships(GameObject fleet) => fleet.GetComponentsInChildren<Ship>();

    // Ships that cannot fire: the fight then ends only by the player's guns, by time or by a rule.
    internal static void Disarm(GameObject fleet) => Array.ForEach(Ships(fleet), s => s.m_FireLicense = false);

    // Runs frames, the fire key held if given, until done or max frames; a hunter flies at the nearest hostile ship.
    internal static bool Until(Commands c, Func<bool> done, int max, string key = null, bool hunt = false)
    {
        Control control = One<Control>();
        for (int i = 0; i < max && !done(); i++)
        {
            // Re-read each frame; once the player's ship is gone, me tests false and no target is
            // sought.
            Ship me = control.ControlShp;
            // Stones also derive from Ship, so they are left out; of the ships hostile by
            // influence, the one at the smallest squared distance is taken, and FirstOrDefault
            // gives null when none is left.
            Ship enemy = hunt && me ? Object.FindObjectsOfType<Ship>().Where(s => !(s is Stone) && InfluenceMG.get().isHostile(me.m_ShipStruct.Influence, s.m_ShipStruct.Influence))
                .OrderBy(s => (s.transform.position - me.transform.position).sqrMagnitude).FirstOrDefault() : null;
            Vector3 to = enemy ? enemy.transform.position - me.transform.position : Vector3.zero;
            // With no target the offset is zero and the ship is left alone. Beyond 6 units it
            // flies toward the enemy; within them it only turns. An enemy at (3, 4) from the
            // player is 5 away and is faced, while one at (0, 10) is chased.
            if (to.magnitude > 6)
            {
                control.ShipEasyMove(to, 0);
            }
            else if (enemy)
            {
                control.ShipFoucs(to, 0);
            }
            if (key != null)
            {
                // Set again before every frame; Enum.Parse throws on a name that is not a KeyCode.
                Input.SetKey(Enum.Parse<KeyCode>(key), true);
            }
            c.Frames(1);
        }
        // Released after the loop so the held key does not carry into later frames.
        if (key != null)
        {
            Input.SetKey(Enum.Parse<KeyCode>(key), false);
        }
        // Checked once more so that a condition met on the last allowed frame still counts.
        return done();
    }

    static Level Start(Commands c, int level)
    {
        // Any toast in either output means the panel refused the level, as level 2 is refused
        // before level 1 is won, and the test fails here.
        Assert.DoesNotContain("[Toast]", c.Run("click BattlePanel.SelectLevel " + level) + c.Run("click BattlePanel.OnStartLevel"));
        c.Frames(1);
        return One<Level>();
    }

    // Level 1 without the patrol ships on the player's side: the player alone against the three ships.
    static Level Alone(Commands c)
    {
        Level level = Start(c, 1);
        // Single fails the test unless exactly one player-side Headquarters exists;
        // DestroyImmediate removes it and its children before the next frame.
        Object.DestroyImmediate(Object.FindObjectsOfType<Headquarters>().Single(h => h.Influence == InfluenceMG.INFLUENCE_PLAYER).gameObject);
        return level;
    }

    [Fact]
    public void RandomFightIsWonWhenTheEnemyFleetIsGoneAndPaysTheSpoilsOfEachKill()
    {
        Commands c = Pilot();
        string shown = c.Run("click Main.OnRandomFightClicked");
        // The second enemy's marker is already printed by the click itself, before any frame runs.
        Assert.Contains("[Text] Canvas/Tag(Clone)/m_NameL: 敌人2", shown);
        c.Frames(1);
        // A marker hides without its ship and shows again for a new one.
        Tag tag = Object.FindObjectsOfType<Tag>().First(t => t.m_NameL.text == "敌人2");
        GameObject bound = tag.m_BindObj;
        tag.m_BindObj = null;
        c.Frames(1);
        Assert.False(tag.m_NameL.isActiveAndEnabled);
        tag.m_BindObj = bound;
        Assert.Contains("[Text] Canvas/Tag(Clone)/m_NameL: 敌人2", c.Run("frames 1"));
        RandomLevel level = One<RandomLevel>();
        Ship[] enemies = Ships(level.m_EnemyTeam.gameObject);
        Ship partner = level.m_PartnerTeam.GetComponentInChildren<Ship>();
        Assert.Equal(2, enemies.Length);
        Assert.All(enemies.Append(partner), s => Assert.Equal(ShipStruct.ShipRank.RANK_MILITARY, s.m_ShipStruct.m_Rank));
        Assert.Equal(InfluenceMG.INFLUENCE_PLAYER, partner.m_ShipStruct.Influence);
        Weapon[] drops = enemies.SelectMany(s => s.m_WeaponSlots).Select(w => w.m_Weapon).Where(w => w != null).ToArray();
        // Drop rate 1 on every fitted enemy weapon is expected to drop each of them, so the spoils
        // grid must hold exactly drops.Length entries.
        Array.ForEach(drops, w => w.m_DropRate = 1);
        Disarm(level.m_EnemyTeam.gameObject);
        Me.DamageMultiply = 10;

        // Hunts with J held until the level disables itself at the end of the fight.
        Assert.True(Until(c, () => !level.enabled, 6000, "J", true));
        Assert.True(level.ShutPanel.SucceedL.gameObject.activeSelf);
        Assert.False(level.ShutPanel.LoseL.gameObject.activeSelf);
        Assert.Equal(drops.Length, level.ShutPanel.SopilsOfWarGrad.transform.childCount);
        int spoils = int.Parse(level.MoneyL.text);
        // Money must lie between 1% and 10% of the enemies' prices, each share truncated to int
        // before summing: prices 1000 and 2500 give a range of 10 + 25 = 35 to 100 + 250 = 350.
        Assert.InRange(spoils, enemies.Sum(s => (int)(s.m_ShipStruct.m_Price * 0.01f)), enemies.Sum(s => (int)(s.m_ShipStruct.m_Price * 0.1f)));

        c.Run("scene Main");
        // The fresh profile's 300 plus exactly the money shown. Items are checked with >= because
        // the profile may already hold some of that kind.
        Assert.Equal(300 + spoils, Player.Instance.Money);
        foreach (var kind in drops.GroupBy(w => w.m_Type))
        {
            Assert.True(Player.Instance.Items[kind.Key].m_Number >= kind.Count());
        }
    }

    [Fact]
    public void PlayersDeathLosesTheLevelWarnsBeforeAndMayCostTheFittedWeapons()
    {
        Commands c = Pilot();
        Level level = Alone(c);
        Ship me = Me;
        Array.ForEach(me.m_WeaponSlots.Where(s => s.m_Weapon != null).ToArray(), s => s.m_Weapon.m_DropRate = 4);
        bool warned = false;
        // The && false keeps the first part from ever ending the loop. warned only collects
        // whether the warning sound played while the warning texture was visible, and the loop
        // runs until the level ends or 3000 frames pass. The enemies stay armed and the player
        // does not steer.
        Assert.True(Until(c, () => (warned |= level.WarningSound.isPlaying && level.WarningTex.color.a > 0) && false || !level.enabled, 3000, "J"));
        Assert.True(warned);
        Assert.True(level.ShutPanel.LoseL.gameObject.activeSelf);
        Assert.False(level.FightPanel.gameObject.activeSelf);
        Assert.Equal(2, level.ShutPanel.SopilsOfWarGrad.transform.childCount);

        c.Run("scene Main");
        // A lost level leaves the unlocked level at 1.
        Assert.Equal(1, Player.Instance.m_BattleLevel);
        Assert.All(Player.Instance.m_Ships[0].m_WeaponSlots, s => Assert.Null(s.m_Weapon));
    }

    [Fact]
    public void CampaignWinUnlocksTheNextLevelAndIsSaved()
    {
        Commands c = Pilot();
        Assert.Contains("[Toast] 麻烦先完成上一个关卡配合下~", c.Run("click BattlePanel.SelectLevel 2"));
        Level level = Start(c, 1);
        Assert.IsType<BattleLevel1>(level);
        Disarm(level.TargetObj);
        Me.DamageMultiply = 10;
        // Unlike the random fight, the player fires here without hunting.
        Assert.True(Until(c, () => !level.enabled, 6000, "J"));
        Assert.True(level.ShutPanel.SucceedL.gameObject.activeSelf);

        c.Run("scene Main");
        Assert.Equal(2, Player.Instance.m_BattleLevel);
        Assert.True(One<BattlePanel>().m_Pass1.activeSelf);
        Assert.Contains("[Text] Canvas/BattlePanel/m_TitleL: 护送孪术商船", c.Run("click BattlePanel.SelectLevel 2"));
        Assert.Contains("[Toast]", c.Run("click BattlePanel.SelectLevel 3"));
    }

    // From a profile a player can hold there, each later level won by play: a C licence and a bought Rider with two railguns
    // (level 2: it draws the Cats off the cargo ship), then a B licence and a bought Tank.
    [Theory]
    [InlineData(2, "Rider", "key Space 1", "key W 120", "key D 40", "key W 600", "key Space 1", "key W 1500")]
    [InlineData(3, "Rider", "key W 100", "key J 900")]
    [InlineData(4, "Tank", "key Q 50", "key S 50", "key J 1500")]
    [InlineData(5, "Tank", "key J 1800", "key Q 100", "frames 100", "key W 200", "frames 100", "key W 150", "frames 100", "key J 6000")]
    [InlineData(6, "Tank", "key W 150", "key J 1500", "key W 100", "key J 4500")]
    public void LaterLevelsAreWonByPlay(int battleLevel, string bought, params string[] play)
    {
        Commands c = Boot.Start();
        Player.Instance.m_DriveLevel = bought == "Tank" ? Driver.DriveLevel.LEVEL_B : Driver.DriveLevel.LEVEL_C;
        for (int grade = (int)Player.Instance.m_DriveLevel; grade <= 4; grade++)
        {
            Player.Instance.DriveLicenseState[grade, 0] = Player.Instance.DriveLicenseState[grade, 1] = Player.Instance.DriveLicenseState[grade, 2] = 1;
        }
        Ship ship = Object.Instantiate(Resources.Load<GameObject>("Perfabs/Ships/Common/" + bought)).GetComponent<Ship>();
        Player.Instance.addShip(ship);
        foreach (WeaponSlot slot in ship.m_WeaponSlots)
        {
            // Riders get the S40 railgun in every slot; a Tank keeps the weapon each slot already
            // names, and then each slot fits it.
            slot.m_PerloadWeapon = bought == "Rider" ? "WEAPON_SMALL_KINETICS_RAILGUN_S40" : slot.m_PerloadWeapon;
            slot.equipPerloadWeapon();
        }
        ship.gameObject.SetActive(false);
        // Index 1 is the ship just added, after the profile's first ship.
        Player.Instance.SelectShip = 1;
        Player.Instance.m_BattleLevel = battleLevel;
        Player.Instance.save();
        c.Run("scene Main");

        // The outputs of selecting, starting and every play command are joined, so the win counts
        // if SucceedL is printed at any point in the run.
        string shown = c.Run("click BattlePanel.SelectLevel " + battleLevel) + c.Run("click BattlePanel.OnStartLevel") + string.Concat(play.Select(c.Run));
        Assert.Contains("LevelShutPanel/SucceedL", shown);
        c.Run("scene Main");
        Assert.Equal(battleLevel + 1, Player.Instance.m_BattleLevel);
    }

    [Fact]
    public void EscortIsWonWhenTheMerchantReachesItsGoalAndLostWithIt()
    {
        Commands c = Pilot(2);
        BattleLevel2 level = (BattleLevel2)Start(c, 2);
        Assert.Equal(Driver.State.STATE_MOVE, level.ProtectShip.GetComponent<Driver>().m_CurrentState);
        // A merchant with no structure points loses the level within three frames.
        level.ProtectShip.m_ShipStruct.StructurePoint = 0;
        c.Frames(3);
        Assert.True(level.ShutPanel.LoseL.gameObject.activeSelf);

        c.Run("scene Main");
        level = (BattleLevel2)Start(c, 2);
        // Placed 6 units below its goal, the merchant counts as arrived within two frames.
        level.ProtectShip.transform.position = level.ProtectTarget.transform.position + new Vector3(0, -6);
        c.Frames(2);
        Assert.True(level.ShutPanel.SucceedL.gameObject.activeSelf);
        // The enemy fleet is still there, so the win came from the escort alone.
        Assert.NotNull(level.TargetObj);
        c.Run("scene Main");
        Assert.Equal(3, Player.Instance.m_BattleLevel);
    }

    [Fact]
    public void OutpostIsWonBySurvivingHundredTwentySeconds()
    {
        Commands c = Pilot(4);
        BattleLevel4 level = (BattleLevel4)Start(c, 4);
        Disarm(level.TargetObj);
        level.ProtectShip.m_FireLicense = false;
        // With both sides unable to fire, only time can end the level. It must still run after
        // 5900 frames and end within the next 200, around the 120-second mark.
        c.Frames(5900);
        Assert.True(level.enabled);
        Assert.True(Until(c, () => !level.enabled, 200));
        Assert.True(level.ShutPanel.SucceedL.gameObject.activeSelf);
        // All five enemies survive, so the win came from time, not from kills.
        Assert.Equal(5, Ships(level.TargetObj).Length);
        c.Run("scene Main");
        Assert.Equal(5, Player.Instance.m_BattleLevel);
    }

    [Fact]
    public void PilotIsSentAtTheTargetChasesFightsRetreatsAndComesBack()
    {
        Commands c = Pilot();
        Level level = Alone(c);
        Disarm(level.TargetObj);
        // The first target ship heads for the player's BornPoint at first, then switches to
        // fighting the player.
        Driver byte0 = Ships(level.TargetObj)[0].GetComponent<Driver>();
        Assert.Equal((Driver.State.STATE_MOVE, level.BornPoint), (byte0.m_CurrentState, byte0.Target));
        Assert.True(Until(c, () => byte0.m_CurrentState == Driver.State.STATE_FIGHT, 1000));
        Assert.Equal(Me.gameObject, byte0.Target);
        Assert.All(byte0.GetComponent<Ship>().m_WeaponSlots, s => Assert.True(s.m_IsAutoFire && s.Target == Me.gameObject));

        Ship ship = byte0.GetComponent<Ship>();
        // At 20% of its maximum structure, the ship retreats on the very next frame.
        ship.m_ShipStruct.StructurePoint = ship.m_ShipStruct.StructurePointMax * 0.2f;
        c.Frames(1);
        Assert.Equal(Driver.State.STATE_RETREAT, byte0.m_CurrentState);
        c.Frames(100);
        // A positive dot product means the ship's up axis points away from the player.
        Assert.True(Vector3.Dot(ship.transform.up, ship.transform.position - Me.transform.position) > 0);
        Assert.True(Until(c, () => byte0.m_CurrentState != Driver.State.STATE_RETREAT, 300));
        Assert.Equal(0.15f, byte0.m_RetreatRate, 3);

        // The player's turrets follow the nearest hostile ship without firing by themselves.
        Assert.All(Me.m_WeaponSlots, s => Assert.True(s.Target != null && !s.m_IsAutoFire));
        Me.m_ShipStruct.StructurePoint = 0;
        c.Frames(3);
        // With the player's ship gone, the pilot goes back to moving toward BornPoint.
        Assert.True(byte0.m_CurrentState == Driver.State.STATE_MOVE && byte0.Target == level.BornPoint);
    }

    [Fact]
    public void HeadquartersSendsSupportButNoFactoryAndGoesWithItsLastShip()
    {
        Commands c = Pilot(4);
        BattleLevel4 level = (BattleLevel4)Start(c, 4);
        Ship escort = level.ProtectShip;
        Headquarters hq = escort.transform.parent.GetComponent<Headquarters>();
        Driver driver = escort.GetComponent<Driver>();
        // The outpost cannot move, but its fleet sends it at the enemy like the rest.
        c.Frames(10);
        Assert.Equal((Driver.State.STATE_MOVE, level.TargetObj), (driver.m_CurrentState, driver.Target));
        // Cleared so that the assignments below can be seen.
        driver.Target = null;

        GameObject enemy = Ships(level.TargetObj)[0].gameObject;
        // An idle ship too far off is passed over; the ships after it are still sent.
        GameObject far = Object.Instantiate(Resources.Load<GameObject>("Perfabs/Ships/Common/Byte"));
        far.transform.SetParent(hq.transform);
        // Sibling index 0 puts it first among the headquarters' children, ahead of the escort.
        far.transform.SetSiblingIndex(0);
        far.transform.position = Me.transform.position + new Vector3(0, 500, 0);
        // A pilot without a ship is passed over too.
        new GameObject("Pilot", typeof(Driver)).transform.SetParent(hq.transform);
        hq.FoundTarget(Me.gameObject);
        // The far ship keeps no target, while the escort after it gets the player.
        Assert.Equal((null, Me.gameObject), (far.GetComponent<Driver>().Target, driver.Target));
        driver.Target = null;
        // With a ShipFactory on it, the escort is not sent by SupportMe; once the factory is
        // removed, the same call sends it at the enemy.
        escort.gameObject.AddComponent<ShipFactory>();
        hq.SupportMe(enemy, Me.gameObject, 1);
        Assert.Null(driver.Target);
        Object.DestroyImmediate(escort.GetComponent<ShipFactory>());
        hq.SupportMe(enemy, Me.gameObject, 1);
        Assert.Equal(enemy, driver.Target);
        // Removed at once, so GetShipsOfArmTarget sees only the escort, which is now aimed at the
        // enemy.
        Object.DestroyImmediate(far);
        Assert.Equal(new[] { escort.gameObject }, hq.GetShipsOfArmTarget(enemy));
        c.Frames(1);
        Assert.Equal(Driver.State.STATE_CHASE, driver.m_CurrentState);

        escort.m_ShipStruct.StructurePoint = 0;
        c.Frames(3);
        // UnityEngine.Object's == is true against null for a destroyed object, so this checks that
        // the headquarters went with its last ship.
        Assert.True(hq == null);
        Assert.True(level.ShutPanel.LoseL.gameObject.activeSelf);
    }

    [Fact]
    public void FightScreenShowsTheShipsGroupsBarsAndSkillAndKeysFireByGroup()
    {
        Commands c = Pilot();
        // The group screen lists one row per slot: the two fitted guns by name and the two empty
        // slots as none.
        string rows = c.Run("click ShipConfig.onGroupClicked");
        Assert.Equal(2, rows.Split('\n').Count(l => l.EndsWith("m_NameL: 长舌炮-38")));
        Assert.Equal(2, rows.Split('\n').Count(l => l.EndsWith("m_NameL: none")));
        // Asking item #1 for group 9 shows 4, the highest group; the item is then set to 3.
        Assert.EndsWith("m_GroupL: 4", c.Run("click WeaponGroupItem#1.OnGroupClicked 9"));
        c.Run("click WeaponGroupItem#1.OnGroupClicked 3");
        c.Run("click ShipConfig.onGroupClicked");

        Level level = Alone(c);
        FightPanel panel = level.FightPanel;
        Assert.Equal(Me, panel.Ship);
        // Group 1 holds three slots and group 3 holds one, while group 2 has none and is hidden.
        Assert.Equal((3, 1, false), (panel.m_Group1.transform.childCount, panel.m_Group3.transform.childCount, panel.m_Group2.activeSelf));
        WeaponSlot group3 = Me.m_WeaponSlots.Single(s => s.WeaponGroup == 3);
        // After one frame of L, the fitted group 1 slots are ready to fire and the group 3 slot is
        // not.
        c.Run("key L 1");
        Assert.False(group3.m_FireReady);
        Assert.All(Me.m_WeaponSlots.Where(s => s.WeaponGroup == 1 && s.m_Weapon != null), s => Assert.True(s.m_FireReady));

        SkillIcon skill = One<SkillIcon>();
        float full = skill.GetComponent<RectTransform>().sizeDelta.y;
        // Two frames of Space start the skill, and its cooling mask then covers over 90% of the
        // icon's height.
        c.Run("key Space 2");
        Assert.True(Me.SkillCoolingTimeCount < 1);
        Assert.True(skill.CoolingMask.GetComponent<RectTransform>().sizeDelta.y > full * 0.9f);
        // The armed enemies wear the structure below 900, and the structure bar's x scale must
        // match the remaining fraction to two decimals.
        Assert.True(Until(c, () => Me.m_ShipStruct.StructurePoint < 900, 1000));
        Assert.Equal(Me.m_ShipStruct.StructurePoint / Me.m_ShipStruct.StructurePointMax, panel.m_StructLine.transform.localScale.x, 2);

        // A slot outside groups 1 to 4 (as a saved group 0) is left off; with no ship the bars stay.
        group3.WeaponGroup = 0;
        // Assigning the ship again rebuilds the groups, now without the slot in group 0.
        panel.Ship = Me;
        c.Frames(1);
        Assert.Equal((3, false), (panel.m_Group1.transform.childCount, panel.m_Group3.activeSelf));
        panel.Ship = null;
        Assert.DoesNotContain("Exception", c.Run("frames 1"));
    }

    [Fact]
    public void MineFieldPaysForTheStonesInTheRecycleRegionAtClose()
    {
        Commands c = Pilot();
        Player.Instance.Money = 500;
        c.Run("click MineFiledPanel.OnEntranceTicketClicked");
        c.Run("click MineFiledPanel.OnIntoMineFild");
        No23 level = One<No23>();
        Stone[] stones = level.TargetObj.GetComponentsInChildren<Stone>();
        Stone pd = stones.Single(s => s.m_Kind == "MATERIAL_ORE_PD");
        Stone big = stones.Single(s => s.m_StoneLevel > Stone.StoneLevel.LEVLE_1);
        Stone fe = stones.First(s => s.m_Kind == "MATERIAL_ORE_FE");

        // The ship flies above the palladium stone and backs it down into the region, kept in line by side moves.
        Control control = One<Control>();
        Ship me = Me;
        string pushed = c.Run("key W 420") + c.Run("frames 200");
        // Each frame sidesteps when the ship is more than 0.1 off the stone's x and otherwise
        // backs down, until the stone is below y = -3 or 3000 frames pass.
        for (int i = 0; i < 3000 && pd.transform.position.y > -3; i++)
        {
            float dx = pd.transform.position.x - me.transform.position.x;
            control.ShipMove(Mathf.Abs(dx) > 0.1f ? new Vector3(dx, 0) : new Vector3(0, -1), 0);
            pushed += c.Run("frames 1");
        }
        // The big stone and an iron stone are dropped into the region directly; moving the iron
        // one out again must produce a toast for its removal.
        big.transform.position = fe.transform.position = level.m_RecycleRegion.transform.position;
        c.Frames(2);
        fe.transform.position = new Vector3(0, 40);
        Assert.Contains("[Toast] 移除矿石:\"铁矿石\"", c.Run("frames 2"));

        c.Run("click No23.OnClose");
        // One spoil at close, the palladium ore. The big stone ends up as the profile's second
        // ship, a Stone, and the removed iron ore is not paid.
        Assert.Equal(1, level.ShutPanel.SopilsOfWarGrad.transform.childCount);
        c.Run("scene Main");
        Assert.Equal(1, Player.Instance.Items[Item.ItemsType.MATERIAL_ORE_PD].m_Number);
        Assert.False(Player.Instance.Items.ContainsKey(Item.ItemsType.MATERIAL_ORE_FE));
        Assert.Equal(2, Player.Instance.m_Ships.Count);
        Assert.IsType<Stone>(Player.Instance.m_Ships[1]);
    }

    [Fact]
    public void TouchPanelFliesTheShipThroughControl()
    {
        Commands c = Pilot();
        Start(c, 1);
        AndroidControlePanel touch = One<AndroidControlePanel>();
        OprationWidget stick = touch.m_MoveWidget;
        Ship me = Me;
        // Pressing the stick and touching 200 units above its outer ring flies the ship upward and
        // lights only the up arrow.
        stick.OnInBDown(null);
        Input.SetTouches(new Touch { position = stick.m_OutB.transform.position + new Vector3(0, 200) });
        c.Frames(30);
        Assert.True(me.transform.position.y > 0.2f && stick.m_ArrowUp.activeSelf && !stick.m_ArrowDown.activeSelf);

        // Easy operation turns toward the stick; locked, the ship turns without flying on.
        touch.SwitchOperationMode();
        touch.LockMove();
        Input.SetTouches(new Touch { position = stick.m_OutB.transform.position + new Vector3(200, 0) });
        Vector3 at = me.transform.position;
        c.Frames(60);
        Assert.True(me.transform.up.x > 0.5f);
        touch.UnLockMove();
        c.Frames(30);
        Assert.True(me.transform.position.x > at.x + 0.2f);

        // Free camera: the stick moves the camera, not the ship.
        touch.SetFreeCamera(true);
        at = me.transform.position;
        Vector3 cam = Camera.main.transform.position;
        c.Frames(60);
        Assert.True(Camera.main.transform.position.x > cam.x + 1);
        Input.SetTouches();
        stick.OnInBUp(null);
        // Once released, the stick shows its down and left arrows.
        Assert.True(stick.m_ArrowDown.activeSelf && stick.m_ArrowLeft.activeSelf);

        // With auto fire on, no fitted slot is left fire-ready after a frame.
        touch.SetAutoFire(true);
        c.Frames(1);
        Assert.All(me.m_WeaponSlots.Where(s => s.m_Weapon != null), s => Assert.False(s.m_FireReady));
        touch.SetAutoFire(false);
        touch.SwitchOperationMode();
        c.Frames(100);
        float turn = me.transform.eulerAngles.z;
        // Pressing the rotation widget and setting its slider to 1 turns the ship by more than 5
        // degrees in the negative direction, as signed by Mathf.DeltaAngle.
        c.Run("click RotWidget.OnPointerDown null");
        c.Run("text RotWidget.m_Slider 1");
        c.Frames(30);
        Assert.True(Mathf.DeltaAngle(turn, me.transform.eulerAngles.z) < -5);
    }
}
