/*
 * Exercises ships in the running game. Profile writes a hand-made player JSON file and loads Main,
 * to test how saved ships are restored, chosen and described. Fight loads the RandomFight scene
 * and spawns prefab ships far from the action. Seconds steps time in coarse frames so cooldowns
 * and recharges finish quickly. The tests cover skills and their costs, licence limits, stone
 * cutting, shields, the speed pad, the engine flame, drone targeting and death reporting.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class ShipTests
{
    // A fresh start, then this profile (DriveLevel, the ships' JSON entries) loaded by the Main scene.
    static Commands Profile(int driveLevel, params string[] ships)
    {
        Commands c = Boot.Start();
        // The write replaces the whole profile; SelectShip 0 picks the first entry, and loading
        // Main reads the file back.
        File.WriteAllText(Player.Instance.ConfigPath, "{\"DriveLevel\":" + driveLevel + ",\"SelectShip\":0,\"Ships\":[" + string.Join(",", ships) + "]}");
        c.Run("scene Main");
        return c;
    }

    /// <summary>
    /// more goes inside the object after Struct, so it must start with a comma. For example,
    /// Entry("Stones/Level1/Fe", ",\"Purity\":42.5") gives
    /// {"Perfab":"Perfabs/Stones/Level1/Fe","Struct":{},"Purity":42.5}.
    /// </summary>
    static string Entry(string perfab, string more = "") => "{\"Perfab\":\"Perfabs/" + perfab + "\",\"Struct\":{}" + more + "}";

    // A fight with ships of these prefabs placed far from it (so no one fights them), 40 apart.
    static List<Ship> Fight(Commands c, params GameObject[] perfabs)
    {
        c.Run("scene RandomFight");
        // The i-th ship is placed at (300 + 40i, 300), so the third sits at x = 380.
        List<Ship> ships = perfabs.Select((p, i) => Object.Instantiate(p, new Vector3(300 + 40 * i, 300), Quaternion.identity).GetComponent<Ship>()).ToList();
        c.Frames(2);
        return ships;
    }

    /// <summary>
    /// Resources.Load returns null for a path with no prefab.
    /// </summary>
    static GameObject Perfab(string path) => Resources.Load<GameObject>("Perfabs/Ships/" + path);

    // The game counts time: 0.1 s frames and physics steps keep long waits short.
    static void Seconds(float seconds)
    {
        // The loop runs seconds × 10 frames, so 31 s gives 310 frames. Matching the physics step
        // to the frame length gives one physics step per frame. The default 0.02 is put back
        // afterwards for later code.
        Time.fixedDeltaTime = 0.1f;
        for (int i = 0; i < seconds * 10; i++)
        {
            EngineLoop.RunFrame(0.1f);
        }
        Time.fixedDeltaTime = 0.02f;
    }

    [Fact]
    public void EverySkillLaunchesShowsItsEffectAndCoolsDown()
    {
        Commands c = Boot.Start();
        // Every ship the ShipManager lists, plus the Valhalla carrier and the outpost station.
        List<Ship> ships = Fight(c, ShipManager.Instance.GetAllShipList().Append(Perfab("NetWorkFriend/Valhalla")).Append(Perfab("Station/OutPost")).ToArray());
        // The charging crystal bullet appears at the origin for one physics step: keep the player's ship clear of it.
        Player.Instance.m_Ships[0].transform.position = new Vector3(-300, 0);
        Ship valhalla = ships.Single(s => s.GetType().Name == "Valhalla");
        valhalla.fireByWeaponGourp(2);
        // The VegetableBird's energy is emptied so its recharge shows as reaching 60% of its
        // maximum.
        ships.OfType<VegetableBird>().Single().m_ShipStruct.Electric = 0;
        // The Tank's structure is recorded before the skill; its skill costs 150.
        float tankStruct = ships.OfType<Tank>().Single().m_ShipStruct.StructurePoint;
        // A bold pilot's speed bonus outlasts the Byte's rage.
        new Bold().InitShip(ships.OfType<Byte>().Single());
        foreach (Ship ship in ships)
        {
            Assert.True(ship.SkillIsReady, ship.name);
            // A second launch straight away is refused, so each skill goes into cooldown as soon
            // as it fires. UseSkill holds the skills active through the frame that is checked.
            Assert.True(ship.LaunchSkill(), ship.name);
            Assert.False(ship.LaunchSkill(), ship.name);
            ship.UseSkill = true;
        }
        c.Frames(1);
        foreach (Ship ship in ships)
        {
            // Each arm checks that ship's visible effect one frame after launch. Ships with no arm
            // of their own only need to have launched.
            bool effect = ship switch
            {
                First f => f.VelocityMutiple > 2 && f.AdditionalEngine1.activeSelf && f.m_AdditionalWeaponSlotLeft.GetComponent<WeaponSlot>().m_FireLicense,
                AmyDonkey a => a.m_AdditionalShild.gameObject.activeSelf && a.m_AdditionalShild.m_FixedEnargy == 1800 && a.m_AdditionalWeaponSlotLeft.m_FireLicense,
                Byte b => b.ShotVelocityMutiple == 1.65f && b.m_Rage.isPlaying,
                Cat cat => cat.m_BigBaby.GetComponent<WeaponSlot>().m_FireLicense && cat.RotationMutiple < 0.2f,
                Hammer h => h.m_AddtionalFireTell.isPlaying && h.GetComponent<Rigidbody2D>().velocity.magnitude > 1,
                HighEnergyCrystalGunery g => g.m_CurrentBullet.Energy == 300 && g.m_CurrentBullet.transform.position == g.m_ChargePoint.transform.position,
                HugeBear bear => bear.m_CollsionCallback.gameObject.activeSelf,
                IntenseFall i => i.ShotVelocityMutiple == 2,
                Rider r => r.VelocityMutiple > 5,
                Sepia s => s.GetComponent<Rigidbody2D>().velocity.magnitude > 1,
                Tank t => t.m_ShipStruct.StructurePoint == tankStruct - 150,
                VegetableBird v => v.m_ShipStruct.Electric >= v.m_ShipStruct.m_ElectricMax * 0.6f,
                _ when ship == valhalla => Object.FindObjectsOfType<UAVFunction>().Count(u => u.SelfDestruct) == 2,
                _ => true,
            };
            Assert.True(effect, ship.name + " effect");
        }
        ships.ForEach(s => s.UseSkill = false);
        // The skills are released, then 31 s passes, enough for every cooldown and timed bonus to
        // end.
        Seconds(31);
        foreach (Ship ship in ships)
        {
            Assert.True(ship.SkillIsReady, ship.name + " cooled");
            Assert.Equal(ship is Byte ? 1.2f : 1, ship.VelocityMutiple);
            Assert.Equal(1, ship.ShotVelocityMutiple);
        }
        // By then the crystal's charging bullet is gone.
        Assert.Null(ships.OfType<HighEnergyCrystalGunery>().Single().m_CurrentBullet);
    }

    [Fact]
    public void TankAndCrystalSkillsAreRefusedShortOfEnergy()
    {
        Commands c = Boot.Start();
        List<Ship> ships = Fight(c, Perfab("Common/Tank"), Perfab("Common/HighEnergyCrystalGunery"));
        // 150 energy is too little for either skill. Both are refused, the Tank's skill stays
        // ready and no bullet is charged.
        ships.ForEach(s => s.m_ShipStruct.Electric = 150);
        Assert.False(ships[0].LaunchSkill());
        Assert.False(ships[1].LaunchSkill());
        Assert.Contains("[Toast] 能量或结构值不足。", c.Run("frames 1"));
        Assert.True(ships[0].SkillIsReady);
        Assert.Null(((HighEnergyCrystalGunery)ships[1]).m_CurrentBullet);
        // The Tank's salvo costs the 150 structure and 200 energy that it checks for.
        ships[0].m_ShipStruct.Electric = 200;
        ships[0].m_ShipStruct.StructurePoint = 180;
        Assert.True(ships[0].LaunchSkill());
        // 180 − 150 leaves 30 structure, and 200 − 200 leaves 0 energy.
        Assert.Equal((30f, 0f), (ships[0].m_ShipStruct.StructurePoint, ships[0].m_ShipStruct.Electric));
    }

    [Fact]
    public void ChoosingAShipPlacesItAndOneAboveThePilotsLicenceIsRefused()
    {
        // At LEVEL_C, the Hammer at index 1 is refused while the Rider at index 2 is allowed;
        // after the refusal the selection stays at 0.
        Commands c = Profile((int)Driver.DriveLevel.LEVEL_C, Entry("Ships/Common/First"), Entry("Ships/Common/Hammer"), Entry("Ships/Common/Rider"));
        Assert.Contains("[Toast] 你的驾照等级不够，也许你应该去驾驶学院看看！", c.Run("click ShipSwitchItem#1.onSelectedClicked"));
        Assert.Equal(0, Player.Instance.SelectShip);

        // Choosing the Rider makes it the current ship, the one shown in the config and the one
        // under control. The old ship is hidden and the switch panel closes.
        c.Run("click ShipSwitchItem#2.onSelectedClicked");
        Ship rider = Assert.IsType<Rider>(Player.Instance.GetCurrentShip());
        Assert.Same(rider, Object.FindObjectOfType<ShipConfig>().m_Ship);
        Assert.Same(rider, Object.FindObjectOfType<Control>().ControlShp);
        Assert.True(rider.gameObject.activeSelf);
        Assert.False(Player.Instance.m_Ships[0].gameObject.activeSelf);
        Assert.False(Object.FindObjectOfType<ShipSwitchPanel>());
    }

    [Fact]
    public void TheDescriptionShowsTheShipsDataAndPurityOnlyForAStone()
    {
        Commands c = Profile(0, Entry("Ships/Common/Cat"), Entry("Stones/Level1/Fe", ",\"Purity\":42.5"));
        // A ship's description hides the purity row; a stone's shows it with two decimals, so 42.5
        // appears as 42.50.
        string shown = c.Run("click ShipSwitchItem#0.OnPerviewClicked");
        Assert.Contains("ShipDescriptionPanel/m_Name2: 猫", shown);
        Assert.Contains("ShipDescriptionPanel/m_WeaponSlotsL: 大型武器槽x1, 中型武器槽x2, 小型武器槽x0", shown);
        GameObject purity = Object.FindObjectOfType<ShipDescriptionPanel>().m_PurityO;
        Assert.False(purity.activeSelf);
        Assert.Contains("ShipDescriptionPanel/m_PurityL: 42.50", c.Run("click ShipSwitchItem#1.OnPerviewClicked"));
        Assert.True(purity.activeSelf);
    }

    [Fact]
    public void CuttingAStoneGivesItsOreAndTakesItFromTheFleet()
    {
        Commands c = Profile(0, Entry("Ships/Common/First"), Entry("Stones/Level1/Fe", ",\"Mass\":2,\"Purity\":80,\"ContentScale\":{\"MATERIAL_ORE_FE\":1}"));
        c.Run("click ShipSwitchItem#1.onSelectedClicked");
        // Cutting the selected stone gives its ore, removes it from the fleet, and leaves the
        // selection at -1.
        c.Run("click ShipSwitchItem#1.OnStoneCutting");
        Assert.Contains("[Toast] 切出\"铁矿x5\"", c.Run("frames 30"));
        Assert.Equal(5, Player.Instance.Items[Item.ItemsType.MATERIAL_ORE_FE].m_Number);
        Assert.IsType<First>(Assert.Single(Player.Instance.m_Ships));
        Assert.Equal(-1, Player.Instance.SelectShip);
    }

    [Fact]
    public void ShieldsGoBySlotSizeTakeHitsBreakAndComeBack()
    {
        Commands c = Boot.Start();
        List<Ship> ships = Fight(c, Perfab("Common/HighEnergyCrystalGunery"), Perfab("Common/HugeBear"), Perfab("Common/Guardian"));
        // Shield energy and size grow with each ship's slot size: 1000 at scale 4, 1400 at 5.5,
        // 1800 at 7.
        Assert.Equal(new[] { (1000f, 4f), (1400f, 5.5f), (1800f, 7f) }, ships.Select(s => s.GetComponentInChildren<ShildFunction>()).Select(f => (f.m_Energy, f.transform.localScale.x)));
        Ship guardian = ships[2];
        ShildFunction shield = guardian.GetComponentInChildren<ShildFunction>();
        // A Byte of another influence, 6 units below, attacks the Guardian. At first the shield
        // takes every hit, so the hull stays at full.
        Ship enemy = Object.Instantiate(Perfab("Common/Byte"), guardian.transform.position + new Vector3(0, -6), Quaternion.identity).GetComponent<Ship>();
        enemy.m_ShipStruct.Influence = InfluenceMG.INFLUENCE_FIRE_STAR;
        c.Frames(50);
        Assert.True(shield.m_Energy < 1800);
        Assert.Equal(guardian.m_ShipStruct.StructurePointMax, guardian.m_ShipStruct.StructurePoint);

        // Energy 1 lets the next hit break the shield, after which the hull takes damage. Once the
        // enemy is gone, 17 s is enough for the shield to return with energy.
        shield.m_Energy = 1;
        c.Frames(50);
        Assert.False(shield.gameObject.activeSelf);
        Assert.True(guardian.m_ShipStruct.StructurePoint < guardian.m_ShipStruct.StructurePointMax);
        Object.Destroy(enemy.gameObject);
        Seconds(17);
        Assert.True(shield.gameObject.activeSelf);
        Assert.True(shield.m_Energy > 0);
    }

    [Fact]
    public void TheSpeedPadPushesAShipThatCrossesIt()
    {
        Commands c = Boot.Start();
        c.Run("scene MoveExaminationD");
        Ship ship = Object.FindObjectOfType<Control>().ControlShp;
        ship.transform.position = Object.FindObjectOfType<AddSpeedPanel>().transform.position;
        c.Frames(1);
        // On the pad, the ship's y velocity should come to VelocityMax × 2 / mass, within 0.5.
        Assert.Equal(ship.m_ShipStruct.VelocityMax * 2 / ship.GetComponent<Rigidbody2D>().mass, ship.GetComponent<Rigidbody2D>().velocity.y, 0.5f);
    }

    [Fact]
    public void TheEngineFlameFollowsItsFirePower()
    {
        Commands c = Boot.Start();
        Engine engine = Fight(c, Perfab("Common/First"))[0].GetComponentInChildren<Engine>();
        engine.FirePower = 2.5f;
        // After 60 frames the particle lifetime multiplier matches the fire power of 2.5.
        c.Frames(60);
        Assert.Equal(2.5f, engine.GetComponent<ParticleSystem>().main.startLifetimeMultiplier);
    }

    [Fact]
    public void ShipsSavedInTheProfileComeBackWithTheirWeapons()
    {
        Commands c = Profile(0, Entry("Ships/Common/First"), Entry("Stones/Level1/Fe", ",\"Purity\":42.5"), Entry("Stones/Level2/Stone", ",\"Mass\":30"));
        // Slot 1 of the First is given the Tongue 38 in weapon group 3. Slot 0 gets no weapon here
        // and comes back empty.
        WeaponSlot slot = Player.Instance.m_Ships[0].m_WeaponSlots[1];
        slot.WeaponGroup = 3;
        Player.Instance.addItem(Item.ItemsType.WEAPON_SMALL_KINETICS_TONGUE_38);
        slot.switchWeapon((Weapon)Player.Instance.Items[Item.ItemsType.WEAPON_SMALL_KINETICS_TONGUE_38], true);
        c.Run("click Main.OnQuitClicked");
        c.Run("scene Main");
        List<Ship> ships = Player.Instance.m_Ships;
        Assert.Equal(3, ships.Count);
        Assert.Null(ships[0].m_WeaponSlots[0].m_Weapon);
        Assert.Equal(Item.ItemsType.WEAPON_SMALL_KINETICS_TONGUE_38, ships[0].m_WeaponSlots[1].m_Weapon.m_Type);
        Assert.Equal(3, ships[0].m_WeaponSlots[1].WeaponGroup);
        Assert.Equal(42.5f, Assert.IsType<Stone>(ships[1]).m_Purity);
        // A saved stone's structure follows its saved mass alone: 600 at mass 30 of 15 to 45 is scaled by 1.25.
        Assert.Equal(750, ships[2].m_ShipStruct.StructurePointMax, 2);
    }

    [Fact]
    public void ProfileEntriesWithoutAShipPrefabOrItsDataAreLeftOut()
    {
        // The four entries are a missing prefab, an entry without Struct, a non-object, and a
        // valid Cat. Only the Cat loads, and no Rider object is left in the scene.
        Profile(0, Entry("Ships/Common/Nothing"), "{\"Perfab\":\"Perfabs/Ships/Common/Rider\"}", "[]", Entry("Ships/Common/Cat"));
        Assert.IsType<Cat>(Assert.Single(Player.Instance.m_Ships));
        Assert.Empty(Object.FindObjectsOfType<Rider>());
    }

    [Fact]
    public void ACarriersDronesGoForTheShipItsPilotWasSentAtNotTheNearest()
    {
        Commands c = Boot.Start();
        Ship carrier = Fight(c, Perfab("NetWorkFriend/Valhalla"))[0];
        // The carrier takes a different influence from the two Bytes; one Byte sits 4 units away
        // and the other 14.
        carrier.m_ShipStruct.Influence = InfluenceMG.INFLUENCE_FIRE_STAR;
        Ship near = Object.Instantiate(Perfab("Common/Byte"), carrier.transform.position + new Vector3(4, 0), Quaternion.identity).GetComponent<Ship>();
        Ship sent = Object.Instantiate(Perfab("Common/Byte"), carrier.transform.position + new Vector3(0, 14), Quaternion.identity).GetComponent<Ship>();
        // As Headquarters sends a ship at a target.
        carrier.GetComponent<Driver>().Target = sent.gameObject;
        // A hundred frames give the carrier time to launch drones.
        c.Frames(100);
        Assert.NotEmpty(Object.FindObjectsOfType<UAVFunction>());
        Assert.All(Object.FindObjectsOfType<UAVFunction>(), u => Assert.Same(sent.gameObject, u.Target));
    }

    [Fact]
    public void AShipAtNoStructureReportsItsDeathOnceAndLeavesTheRegistry()
    {
        Commands c = Boot.Start();
        Ship ship = Fight(c, Perfab("Common/Rider"))[0];
        int count = ShipManager.Instance.NumShips;
        List<bool> alive = new List<bool>();
        // Each call records whether it was handed this still-living ship, so one true entry means
        // exactly one report.
        ship.OnShipDestory.AddListener(s => alive.Add(s && s == ship));
        ship.m_ShipStruct.StructurePoint = 0;
        c.Frames(3);
        Assert.Equal(new[] { true }, alive);
        // Unity's bool conversion of a destroyed object gives false.
        Assert.False(ship);
        Assert.Equal(count - 1, ShipManager.Instance.NumShips);
    }
}
