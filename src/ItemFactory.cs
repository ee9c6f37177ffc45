/*
 * Registers each item type once, keeping one prototype per type keyed by its ItemsType name, and
 * builds fresh instances on request. Init must run before any lookup: it fills the registry and
 * then sorts weapon names into size lists that createRandomWeaponByLevel draws from.
 * createRandomItem rolls a weighted drop across all registered types from each item's m_DropRate.
 * Type-range checks rely on the enum's BEGIN and END markers, with both bounds excluded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

class ItemFactory
{
    /// <summary>
    /// Single shared instance; the private constructor makes all code go through it.
    /// </summary>
    public static ItemFactory Instance = new ItemFactory();
    List<ItemObjectBase> m_ItemObjs = new List<ItemObjectBase>();
    List<string> m_WeaponSmall = new List<string>();
    List<string> m_WeaponMiddle = new List<string>();
    List<string> m_WeaponBig = new List<string>();
    List<string> m_WeaponNetFriend = new List<string>();
    List<string> m_WeaponUAV = new List<string>();
    private ItemFactory()
    {
    }
    /// <summary>
    /// Registration order sets lookup order and the order of the cumulative weights in
    /// createRandomItem; the weapon lists are built only after every type is registered.
    /// </summary>
    public void Init()
    {
        register<AutoGunnery>();
        register<LightMachineGun>();
        register<Tongue_38>();
        register<Railgun_S40>();
        register<ChargeQuickFirer>();

        register<WeatherMonkey>();
        register<ShortSpear>();
        register<LongSpear>();

        register<SunsetGlow>();
        register<Wasp_S1>();
        register<MissileStandard01>();
        register<Viper_S>();
        register<Cupid>();

        register<ThreeLightMachineGun>();
        register<MachineGunnery_27>();
        register<Tripper>();
        register<HoldeLaser>();
        register<Honeycomb_30>();
        register<MissileStandardJ4>();

        register<Gustaf_800>();
        register<HugeSpear>();
        register<Death>();
        register<MissileStandard_10>();

        register<BlueFairy>();
        register<Qiqi_P>();
        register<Saber>();
        register<Jeremy>();

        register<FeOre>();
        register<AgOre>();
        register<AuOre>();
        register<PdOre>();
        register<RedGem>();

        register<OldMetal>();
        register<WinMedal>();
        register<LoseMedal>();
        register<EngineA>();
        register<EngineB>();
        register<EngineC>();
        register<EngineD>();
        initWeaponTypeList();



    }

    private void initWeaponTypeList()
    {
        for (int i = 0; i < m_ItemObjs.Count; i++)
        {
            // Bounds are exclusive, so marker values are never listed; every type in this range
            // must be a Weapon, or the cast below yields null and the switch throws.
            if (m_ItemObjs[i].m_Item.m_Type > Item.ItemsType.WEAPON_BEGIN && m_ItemObjs[i].m_Item.m_Type < Item.ItemsType.WEAPON_END)
            {
                switch ((m_ItemObjs[i].m_Item as Weapon).m_Level)
                {
                    case Weapon.Level.LEVEL_SMALL:
                        m_WeaponSmall.Add(m_ItemObjs[i].m_Name);
                        break;
                    case Weapon.Level.LEVEL_MIDDLE:
                        m_WeaponMiddle.Add(m_ItemObjs[i].m_Name);
                        break;
                    case Weapon.Level.LEVEL_BIG:
                        m_WeaponBig.Add(m_ItemObjs[i].m_Name);
                        break;
                }
            }
            // Net-friend types lie outside the weapon range, so they go only into this list, not
            // the size lists.
            if (m_ItemObjs[i].m_Item.m_Type > Item.ItemsType.NETFRIEND_WEAPON_BEGINE && m_ItemObjs[i].m_Item.m_Type < Item.ItemsType.NETFRIEND_WEAPON_END)
            {
                m_WeaponNetFriend.Add(m_ItemObjs[i].m_Name);
            }
        }



    }
    /// <summary>
    /// T must derive from Item, otherwise the cast in ItemObject&lt;T&gt; gives null and reading
    /// its m_Type throws during registration.
    /// </summary>
    public void register<T>() where T : new()
    {
        m_ItemObjs.Add(new ItemObject<T>());
    }
    /// <summary>
    /// Matches the enum name such as "MATERIAL_ORE_FE", not the display Name; returns a new
    /// instance per call, or null when no name matches.
    /// </summary>
    public Item createItem(string itemName)
    {
        for (int i = 0; i < m_ItemObjs.Count; ++i)
        {
            if (m_ItemObjs[i].m_Name == itemName)
            {
                return m_ItemObjs[i].createItem();
            }
        }
        return null;
    }
    public Item createRandomItem()
    {
        int _DropTotalRate = 0;
        List<Item> items = new List<Item>();
        for (int i = 0; i < m_ItemObjs.Count; ++i)
        {
            Item item = m_ItemObjs[i].createItem();
            // Each weight is m_DropRate times 1000, truncated, and m_Number holds the running
            // total: ores at 0.1 add 100, engines at 0.01 add 10, and LoseMedal at 0 adds nothing.
            _DropTotalRate = _DropTotalRate + (int)(item.m_DropRate * 1000);
            item.m_Number = _DropTotalRate;
            items.Add(item);
        }
        // The integer Range excludes its upper bound, so the roll runs from 0 to total minus 1 and
        // the first item whose running total exceeds it wins; with totals 100, 200, 210 a roll of
        // 150 picks the second. A zero-weight item never wins, and a zero total returns null.
        int random = UnityEngine.Random.Range(0, _DropTotalRate);
        for (int i = 0; i < items.Count; ++i)
        {
            if (items[i].m_Number > random)
            {
                // Replaces the running total so the returned item counts as one.
                items[i].m_Number = 1;
                return items[i];
            }
        }
        return null;
    }
    public Item.ItemsType GetItemType(string itemName)
    {
        // Throws for an unregistered name, because createItem returns null.
        return createItem(itemName).m_Type;
    }
    /// <summary>
    /// 判断是否武器
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public bool IsWeapon(Item.ItemsType type)
    {
        bool result = false;
        if (type > Item.ItemsType.WEAPON_BEGIN && type < Item.ItemsType.WEAPON_END)
        {
            result = true;
        }
        // Net-friend types count as weapons too.
        if (type > Item.ItemsType.NETFRIEND_WEAPON_BEGINE && type < Item.ItemsType.NETFRIEND_WEAPON_END)
        {
            result = true;
        }
        return result;
    }

    /// <summary>
    /// 判断是否材料
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public bool IsMaterial(Item.ItemsType type)
    {
        bool result = false;
        if (type > Item.ItemsType.MATERIAL_BEGIN && type < Item.ItemsType.MATERIAL_END)
        {
            result = true;
        }
        return result;
    }
   
    /// <summary>
    /// 随机武器
    /// </summary>
    /// <param name="level"></param>
    /// <param name="influence"></param>
    /// <returns></returns>
    public Weapon createRandomWeaponByLevel(Weapon.Level level,Weapon.Speciality speciality,string influence, bool hasAirplant = false)
    {
        List<string> weapons = new List<string>(); ;
        List<Weapon> candidates = new List<Weapon>();
        // Any level other than the three sizes leaves the list empty, so the method returns null.
        switch (level)
        {
            case Weapon.Level.LEVEL_SMALL:
                weapons = m_WeaponSmall;
                break;
            case Weapon.Level.LEVEL_MIDDLE:
                weapons = m_WeaponMiddle;
                break;
            case Weapon.Level.LEVEL_BIG:
                weapons = m_WeaponBig;
                break;
        }
        foreach (var name in weapons)
        {
            Weapon itemEquip = null;
            // UAV derives from Weapon; with hasAirplant only UAVs are kept, otherwise UAVs are
            // skipped and the name is rebuilt as a plain Weapon.
            itemEquip = createItem(name) as UAV;
            if (hasAirplant)
            {
                if (itemEquip == null)
                    continue;
            }
            else
            {
                if (itemEquip != null)
                    continue;
                itemEquip = createItem(name) as Weapon;
            }
            if (itemEquip == null)
                continue;
            // Keeps weapons researched by INFLUENCE_OTHER or by the requested influence whose
            // speciality also matches exactly.
            if (itemEquip.ResearchInfluence == InfluenceMG.INFLUENCE_OTHER || itemEquip.ResearchInfluence ==  influence)//!=战争影响
            {
                if (speciality == itemEquip.m_Speciality)
                {
                    candidates.Add(itemEquip);
                }
            }
        }
        // Uniform pick among the survivors.
        if (candidates.Count > 0)
            return candidates[UnityEngine.Random.Range(0, candidates.Count)];
        
        return null;
    }

    /// <summary>
    /// Once emptied, createItem finds nothing until Init runs again; calling Init again without
    /// Clear would duplicate the list entries.
    /// </summary>
    public void Clear()
    {
        m_ItemObjs.Clear();
        m_WeaponSmall.Clear();
        m_WeaponMiddle.Clear();
        m_WeaponBig.Clear();
        m_WeaponNetFriend.Clear();
    }
}

public class ItemObjectBase
{
    /// <summary>
    /// Prototype built at registration; here it is read only for its type.
    /// </summary>
    public Item m_Item;
    public string m_Name;
    public virtual Item createItem()
    {
        return null;
    }
}
public class ItemObject<T> : ItemObjectBase where T : new()
{
    public ItemObject()
    {
        // The key comes from the prototype's m_Type, so two classes sharing a type share a key and
        // createItem returns the first one registered.
        m_Item = new T() as Item;
        m_Name = m_Item.m_Type.ToString();
    }
    public override Item createItem()
    {
        // Each call builds a new instance, so callers never get the prototype.
        return new T() as Item;
    }
}
