/*
 * Weapon and combat tests in the D real fight exam. Fight loads and starts the exam, stores the
 * player ship and two others in fields, switches off their Driver and fire license except the
 * player's, and places them. Mount equips a weapon by its enum name into a slot, and Shoot fires
 * it once straight up. Spawn takes a projectile from BulletPool, and Until runs engine frames
 * until a condition holds. Tests then check structure points, electric energy and projectile HP
 * after hits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class WeaponTests
{
    /// <summary>
    /// Set by Fight, so each test calls Fight before using them.
    /// </summary>
    Commands c;
    Ship me, foe, foe2;

    // The D real fight exam, started, with the pilots off: the player's First (1000 structure) at the origin facing up, a Byte (800)
    // straight ahead at distance, its wingman far off; only the player may fire.
    void Fight(float distance)
    {
        c = Boot.Start();
        c.Run("scene RealFightExaminationD");
        c.Run("click ExaminationRealFight.OnStart");
        me = Player.Instance.GetCurrentShip();
        // All ships in the manager, fetched by index.
        List<Ship> ships = Enumerable.Range(0, ShipManager.Instance.NumShips).Select(ShipManager.Instance.GetShip).ToList();
        foe = ships.First(s => s != me);
        // foe is the first non-player ship and foe2 the last, which assumes the scene holds three
        // ships.
        foe2 = ships.Last(s => s != me);
        foreach (Ship s in ships)
        {
            // With the Driver off, ships stay where the test puts them.
            s.GetComponent<Driver>().enabled = false;
            s.m_FireLicense = s == me;
            // Identity rotation makes every ship face up, matching the Vector3.up shots.
            s.transform.rotation = Quaternion.identity;
        }
        me.transform.position = Vector3.zero;
        foe.transform.position = new Vector3(0, distance, 0);
        foe2.transform.position = new Vector3(60, 60, 0);
    }

    /// <summary>
    /// Equips through the preload path, grants the slot fire license, and turns on auto-fire only
    /// when a target is given. Without a target, the slot fires only through Shoot or fire.
    /// </summary>
    static WeaponSlot Mount(Ship ship, int index, string weapon, GameObject target = null)
    {
        WeaponSlot slot = ship.m_WeaponSlots[index];
        slot.m_PerloadWeapon = weapon;
        slot.equipPerloadWeapon();
        slot.m_FireLicense = true;
        slot.Target = target;
        slot.m_IsAutoFire = target != null;
        return slot;
    }

    /// <summary>
    /// Returns the projectile fired, or null when the weapon gives none. The railgun without enough
    /// energy returns null, and so does the laser, whose beam makes no projectile.
    /// </summary>
    static FlyItem Shoot(WeaponSlot slot) => slot.m_Weapon.Fire(slot.m_Ship.gameObject, slot, slot.transform.position, Vector3.up);

    // A projectile of ship's side from the pool, standing at position.
    static T Spawn<T>(string path, Ship ship, Vector3 position, float hp) where T : FlyItem
    {
        // Reuses a pooled object for the path. The cast below sets HP on missiles and drones only
        // and ignores hp for other types.
        T item = BulletPool.get().Create(path).GetComponent<T>();
        item.InitParameter(position, -Vector3.up, 0, 100, 10, "", Weapon.DamageType.TYPE_KINETIC, ship, null);
        (item as MissileFunction)?.m_HP = hp;
        (item as UAVFunction)?.m_HP = hp;
        return item;
    }

    static float Sp(Ship ship) => ship.m_ShipStruct.StructurePoint;

    /// <summary>
    /// FindObjectsOfType skips inactive objects, so projectiles back in their pool are not counted.
    /// </summary>
    static T[] Live<T>() where T : Component => Object.FindObjectsOfType<T>();

    /// <summary>
    /// Runs at most the given number of frames and stops early once done is true. The final check
    /// decides the result, so a condition met on the last frame still counts.
    /// </summary>
    bool Until(Func<bool> done, int frames)
    {
        for (int i = 0; i < frames && !done(); i++)
        {
            EngineLoop.RunFrame();
        }
        return done();
    }

    [Fact]
    public void EveryWeaponMountedOnAShipFiresAtTheEnemyAndDamagesItButNotItsOwnShip()
    {
        Fight(3);
        foe.m_ShipStruct.m_StructMultiply = 100;
        List<string> silent = new List<string>();
        // Both enum ranges exclude their begin and end markers, so only real weapon types are
        // mounted.
        foreach (Item.ItemsType type in Enum.GetValues<Item.ItemsType>().Where(t => t > Item.ItemsType.WEAPON_BEGIN && t < Item.ItemsType.WEAPON_END
            || t > Item.ItemsType.NETFRIEND_WEAPON_BEGINE && t < Item.ItemsType.NETFRIEND_WEAPON_END))
        {
            // Clears projectiles from the previous weapon so they cannot cause the damage credited
            // to this one.
            Array.ForEach(Live<FlyItem>(), f => Object.Destroy(f.gameObject));
            foe.m_ShipStruct.StructurePoint = foe.m_ShipStruct.StructurePointMax;
            me.m_ShipStruct.Electric = me.m_ShipStruct.m_ElectricMax;
            c.Frames(1);
            float before = Sp(foe);
            Assert.NotNull(Mount(me, 0, type.ToString(), foe.gameObject).m_Weapon);
            // Weapons that deal no damage within 250 frames are collected, so one failure lists
            // all of them at once.
            if (!Until(() => Sp(foe) < before, 250))
            {
                silent.Add(type.ToString());
            }
        }
        Assert.Empty(silent);
        // No weapon hurt its own ship.
        Assert.Equal(1000, Sp(me));
    }

    [Fact]
    public void DamageGoesThroughTheShieldFirstToHostilesOnlyAndItsKindCountsForDrones()
    {
        Fight(8);
        Collider2D body = foe.GetComponent<Collider2D>();
        Assert.True(FlyItem.CalcDamage(body, me.gameObject, 100, Weapon.DamageType.TYPE_KINETIC));
        Assert.True(FlyItem.CalcDamage(body, me.gameObject, 100, Weapon.DamageType.TYPE_ENERGY));
        Assert.False(FlyItem.CalcDamage(body, foe2.gameObject, 100, Weapon.DamageType.TYPE_EXPLOSION));
        Assert.False(FlyItem.CalcDamage(body, foe.gameObject, 100, Weapon.DamageType.TYPE_EXPLOSION));
        // Only the two hits from the player count: 800 − 100 − 100 = 600. The wingman's and foe's
        // own hits are refused.
        Assert.Equal(600, Sp(foe));

        ShildFunction shild = Object.Instantiate(Resources.Load<GameObject>("Perfabs/Feature/Shild"), foe.transform).GetComponent<ShildFunction>();
        shild.m_Energy = 50;
        // 30 damage is absorbed by the 50 energy, leaving 20 in the shield and the structure
        // unchanged.
        Assert.True(FlyItem.CalcDamage(shild.GetComponent<Collider2D>(), me.gameObject, 30, Weapon.DamageType.TYPE_KINETIC));
        Assert.Equal(600, Sp(foe));
        Assert.True(FlyItem.CalcDamage(shild.GetComponent<Collider2D>(), me.gameObject, 80, Weapon.DamageType.TYPE_KINETIC));
        // 80 against the remaining 20 passes 60 through, so 600 − 60 = 540, and the emptied shield
        // is switched off.
        Assert.Equal(540, Sp(foe));
        Assert.False(shild.gameObject.activeSelf);

        MissileFunction missile = Spawn<MissileFunction>("Perfabs/Bullet/Viper-S", foe, new Vector3(5, 5, 0), 20);
        Assert.False(FlyItem.CalcDamage(missile.GetComponent<Collider2D>(), foe2.gameObject, 15, Weapon.DamageType.TYPE_KINETIC));
        // The missile belongs to foe, so a hit from foe2 is refused and the player's 15 damage
        // takes it from 20 to 5 HP.
        Assert.True(FlyItem.CalcDamage(missile.GetComponent<Collider2D>(), me.gameObject, 15, Weapon.DamageType.TYPE_KINETIC));
        Assert.Equal(5, missile.m_HP);
        FlyItem.CalcDamage(missile.GetComponent<Collider2D>(), me.gameObject, 15, Weapon.DamageType.TYPE_KINETIC);
        // A second 15 takes the missile below zero and deactivates it.
        Assert.False(missile.gameObject.activeSelf);

        UAVFunction drone = Spawn<UAVFunction>("Perfabs/Bullet/UAV/Saber", foe, new Vector3(-5, 5, 0), 100);
        FlyItem.CalcDamage(drone.GetComponent<Collider2D>(), me.gameObject, 20, Weapon.DamageType.TYPE_KINETIC);
        Assert.Equal(90, drone.m_HP);
        FlyItem.CalcDamage(drone.GetComponent<Collider2D>(), me.gameObject, 20, Weapon.DamageType.TYPE_EXPLOSION);
        Assert.Equal(50, drone.m_HP);
        FlyItem.CalcDamage(drone.GetComponent<Collider2D>(), me.gameObject, 20, Weapon.DamageType.TYPE_ENERGY);
        // The same 20 damage costs a drone 10 as kinetic, 40 as explosion and 20 as energy: 100 →
        // 90 → 50 → 30.
        Assert.Equal(30, drone.m_HP);

        // In flight, a round passes its own ship and the shooter's friends and hits the first enemy.
        foe.transform.rotation = Quaternion.Euler(0, 0, 180);
        // foe2, facing up, sits between foe at y 8 and the player at the origin. foe is turned to
        // face down.
        foe2.transform.position = new Vector3(0, 4, 0);
        foe.m_FireLicense = true;
        Mount(foe, 0, "WEAPON_SMALL_KINETICS_TONGUE_38", me.gameObject);
        Assert.True(Until(() => Sp(me) < 1000, 80));
        // One round of 45 reaches the player, and foe2 and foe keep their structure.
        Assert.Equal(955, Sp(me));
        Assert.Equal(800, Sp(foe2));
        Assert.Equal(540, Sp(foe));
    }

    [Fact]
    public void ASpearPiercesTheFirstShipAndHitsTheNextWhereAPlainRoundStops()
    {
        Fight(3);
        foe2.transform.position = new Vector3(0, 5, 0);
        WeaponSlot spear = Mount(me, 0, "WEAPON_SMALL_KINETICS_SHORT_SPEAR");
        Shoot(spear);
        c.Frames(60);
        // The spear's 110 damage lands on both ships in line: 800 − 110 = 690.
        Assert.Equal(690, Sp(foe));
        Assert.Equal(690, Sp(foe2));
        Shoot(Mount(me, 1, "WEAPON_SMALL_KINETICS_TONGUE_38"));
        c.Frames(60);
        // The plain round hits only foe for 45 (690 → 645) and stops there.
        Assert.Equal(645, Sp(foe));
        Assert.Equal(690, Sp(foe2));
    }

    [Fact]
    public void ARailgunShotCostsEnergyAndNoneFiresWithoutEnough()
    {
        Fight(3);
        WeaponSlot rail = Mount(me, 0, "WEAPON_SMALL_KINETICS_RAILGUN_S40");
        // The ship's power (60) against the gun's 140 scales the range and caps the cost at 60 or 30 % of 140.
        Assert.Equal(15.5f * 60 / 140, rail.m_Weapon.ShutRange, 3);
        me.m_ShipStruct.Electric = 100;
        Assert.NotNull(Shoot(rail));
        Assert.NotNull(Shoot(rail));
        // Each shot costs 42, which is 30 % of 140: 100 − 2 × 42 = 16. That is too little for a
        // third shot.
        Assert.Equal(16, me.m_ShipStruct.Electric, 3);
        Assert.Null(Shoot(rail));
        Assert.Equal(16, me.m_ShipStruct.Electric, 3);
        c.Frames(30);
        // Both railgun shots hit for 48 each.
        Assert.Equal(800 - 2 * 48, Sp(foe));
    }

    [Fact]
    public void ALaserBeamStopsOnAHostileMissileBeforeTheShipBehindIt()
    {
        Fight(5);
        WeaponSlot laser = Mount(me, 0, "WEAPON_MIDDLE_LASER_TRIPPER");
        MissileFunction missile = Spawn<MissileFunction>("Perfabs/Bullet/Viper-S", foe, new Vector3(-0.25f, 3, 0), 40);
        Assert.Null(Shoot(laser));
        // The missile at y 3 lies in the beam before foe at y 5 and takes all 11 damage (40 → 29).
        // The shot costs 6 energy from a full 800.
        Assert.Equal(29, missile.m_HP);
        Assert.Equal(800, Sp(foe));
        Assert.Equal(800 - 6, me.m_ShipStruct.Electric);
        missile.transform.position = new Vector3(5, 3, 0);
        c.Frames(1);
        Shoot(laser);
        // With the missile moved aside, the beam reaches foe for the same 11.
        Assert.Equal(789, Sp(foe));
        Assert.Equal(29, missile.m_HP);
    }

    [Fact]
    public void PointDefenceAimsAtAHostileMissileByItselfAndShootsItDown()
    {
        Fight(10);
        foe.transform.rotation = Quaternion.Euler(0, 0, 180);
        foe.m_FireLicense = true;
        // foe faces down and fires missiles at the player on its own.
        Mount(foe, 2, "WEAPON_SMALL_MISSILE_STANDARD01", me.gameObject);
        // The player's guns get no target and no auto-fire from Mount, so any shot at the missile
        // comes from the slots' own point defence.
        WeaponSlot gun = Mount(me, 0, "WEAPON_SMALL_KINETICS_LIGHT_MACHINE_GUN");
        Mount(me, 1, "WEAPON_SMALL_KINETICS_LIGHT_MACHINE_GUN");
        Assert.True(Until(() => Live<MissileFunction>().Length == 1, 50));
        MissileFunction missile = Live<MissileFunction>()[0];
        Assert.True(Until(() => !missile.gameObject.activeSelf, 200));
        Assert.True(missile.m_HP <= 0);
        Assert.Equal(1000, Sp(me));
        // Once the missile is down, the gun's target is cleared.
        Assert.Null(gun.Target);
    }

    [Fact]
    public void ATracingMissileTurnsOntoAnEnemyOffTheLineWhereAPlainOneFliesPast()
    {
        Fight(6);
        // foe is 3 units off the firing line.
        foe.transform.position = new Vector3(3, 6, 0);
        Shoot(Mount(me, 0, "WEAPON_SMALL_MISSILE_STANDARD01"));
        c.Frames(150);
        // The standard missile flies straight past.
        Assert.Equal(800, Sp(foe));
        Shoot(Mount(me, 1, "WEAPON_SMALL_MISSILE_VIPER_S"));
        c.Frames(150);
        // The Viper-S turns onto foe and deals 160.
        Assert.Equal(640, Sp(foe));
    }

    [Fact]
    public void OneRequestFiresAWholeBurstOrThreeBarrels()
    {
        // foe at 40 keeps the burst from being cut short by a hit.
        Fight(40);
        WeaponSlot[] slots =
        {
            Mount(me, 0, "WEAPON_MIDDLE_KINETICS_MACHINE_GUNNERY"), Mount(me, 1, "WEAPON_MIDDLE_MISSILE_HONEYCOMB_30"),
            Mount(me, 2, "WEAPON_BIG_MISSILE_STANDARD_10"), Mount(me, 3, "WEAPON_MIDDLE_KINETICS_THREE_LIGHT_MACHINE_GUN"),
        };
        Array.ForEach(slots, s => s.fire());
        // A launch shows as a projectile not seen before, or one whose range left went up again. Frames of 0.08 s
        // (the machine gun's round interval).
        Dictionary<FlyItem, float> life = new Dictionary<FlyItem, float>();
        Dictionary<Weapon, int> shots = slots.ToDictionary(s => s.m_Weapon, s => 0);
        // 135 frames of 0.08 s cover 10.8 s. The expected counts per slot are 120, 30, 9 and 3
        // launches, in the slot order above.
        for (int i = 0; i < 135; i++)
        {
            foreach (FlyItem f in Live<FlyItem>())
            {
                if (!life.TryGetValue(f, out float was) || f.Life > was)
                {
                    shots[f.m_Weapon]++;
                }
                life[f] = f.Life;
            }
            EngineLoop.RunFrame(0.08f);
        }
        Assert.Equal(new[] { 120, 30, 9, 3 }, slots.Select(s => shots[s.m_Weapon]));
    }

    [Fact]
    public void ADroneLaunchesFightsComesBackWhenOutOfRoundsAndCanBeShotDown()
    {
        Fight(8);
        // With no regeneration, energy changes only through launching and recovering the drone.
        me.m_ShipStruct.m_ElectricIncrement = 0;
        WeaponSlot bay = Mount(me, 0, "WEAPON_MIDDLE_UAV_SABER");
        bay.fire();
        UAVFunction drone = Assert.Single(Live<UAVFunction>());
        // Launching costs 200 from the full 800.
        Assert.Equal(800 - 200, me.m_ShipStruct.Electric);
        Assert.True(Until(() => Sp(foe) < 800, 150));

        drone.m_AmmoCapacity = 0;
        Assert.True(Until(() => !drone.gameObject.activeSelf, 300));
        // A drone out of rounds comes back, returning 150: 600 + 150 = 750.
        Assert.Equal(600 + 150, me.m_ShipStruct.Electric);

        bay.fire();
        drone = Assert.Single(Live<UAVFunction>());
        // The second launch costs 200 again: 750 − 200 = 550.
        Assert.Equal(550, me.m_ShipStruct.Electric);
        foe.m_FireLicense = true;
        // foe's damage is multiplied by 10 so its laser can destroy the drone.
        foe.DamageMultiply = 10;
        foe.transform.rotation = Quaternion.Euler(0, 0, 180);
        Mount(foe, 0, "WEAPON_SMALL_LASER_WASP_S1");
        Assert.True(Until(() => !drone.gameObject.activeSelf, 200));
        Assert.True(drone.m_HP <= 0);
        // A destroyed drone gives no energy back.
        Assert.Equal(550, me.m_ShipStruct.Electric);
    }

    [Fact]
    public void AProjectileGoesBackToItsPoolAtTheEndOfItsRangeOrOnAHitAndASoundIsHandedBack()
    {
        // foe at 30 is beyond the shot's reach, so the round ends by running out of range.
        Fight(30);
        WeaponSlot gun = Mount(me, 0, "WEAPON_SMALL_KINETICS_TONGUE_38");
        FlyItem shot = Shoot(gun);
        c.Frames(40);
        Assert.False(shot.gameObject.activeSelf);
        // The next shot reuses the same pooled object.
        Assert.Same(shot, Shoot(gun));
        foe.transform.position = new Vector3(-0.25f, 3, 0);
        c.Frames(20);
        Assert.False(shot.gameObject.activeSelf);
        // The second use hits foe for 45 (800 → 755) and goes back to the pool on the hit.
        Assert.Equal(755, Sp(foe));
        Assert.Same(shot, Shoot(gun));

        AudioSource sound = SoundsPool.get().PlaySound("Perfabs/Audio/Chu", Vector3.zero, 64);
        Assert.True(sound.isPlaying);
        c.Frames(60);
        Assert.False(sound.gameObject.activeSelf);
        // After playing, the sound's object is deactivated and handed out again by the next
        // request.
        Assert.Same(sound, SoundsPool.get().PlaySound("Perfabs/Audio/Chu", Vector3.zero, 64));
    }
}
