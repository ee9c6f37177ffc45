using UnityEngine;
using LitJson;

///武器
public class Item
{
    /// <summary>
    /// Type names serve as registry keys and as save keys, so renaming a type breaks lookup of
    /// saved ore content.
    /// </summary>
    public enum ItemsType
    {
        NONE,//无
        /// <summary>
        /// Range checks use strict &lt; and &gt; against the BEGIN and END markers. New types must
        /// sit between a pair of markers, never on one.
        /// </summary>
        WEAPON_BEGIN,//武器枚举开始
        WEAPON_SMALL_KINETICS_LIGHT_MACHINE_GUN,//轻机枪
        WEAPON_SMALL_KINETICS_TONGUE_38,//舌-38小型动能炮
        WEAPON_SMALL_KINETICS_SHORT_SPEAR,//短矛动能炮
        WEAPON_SMALL_KINETICS_RAILGUN_S40,//S40轨道能炮
        WEAPON_SMALL_KINETICS_CHARGEQUICKFIRER,//充能速射炮
        WEAPON_MIDDLE_KINETICS_AUTO_GUNNERY,//AUTO_巨炮
        WEAPON_MIDDLE_KINETICS_BLUE_FAIRY,//蓝妖精
        WEAPON_MIDDLE_KINETICS_SUNSET_GROW,//夕彩
        WEAPON_MIDDLE_KINETICS_MACHINE_GUNNERY,//機巧27式速射炮
        WEAPON_MIDDLE_KINETICS_LONG_SPEAR,//长矛
        WEAPON_MIDDLE_KINETICS_THREE_LIGHT_MACHINE_GUN,//三联轻机枪
        WEAPON_BIG_KINETICS_GUSTAF_800,//Gustaf-800型磁轨巨炮
        WEAPON_BIG_KINETICS_HUGE_SPEAR,//巨型矛
        WEAPON_SMALL_WEATHERMONKEY,//气象监测仪-W
        WEAPON_SMALL_MISSILE_STANDARD01,//2自由标准型导弹
        WEAPON_SMALL_MISSILE_DEATH,//死神v
        WEAPON_SMALL_MISSILE_VIPER_S,//毒蛇-S
        WEAPON_SMALL_MISSILE_CUPID,//丘比特-88
        WEAPON_MIDDLE_MISSILE_STANDARDJ4,//标准型J-4导弹
        WEAPON_MIDDLE_MISSILE_HONEYCOMB_30,//蜂窝-30
        WEAPON_BIG_MISSILE_STANDARD_10,//10号标准型导弹
        WEAPON_SMALL_LASER_WASP_S1,//黄大仙-S1
        WEAPON_MIDDLE_LASER_TRIPPER,//波特型击发式激光炮
        WEAPON_MIDDLE_LASER_HOLDE,//护盾型常开抗干扰激光
        WEAPON_MIDDLE_UAV_SABER,//闪电-HS
        WEAPON_MIDDLE_UAV_JEREMY,//杰里米
        WEAPON_END,//武器枚举结束
        NETFRIEND_WEAPON_BEGINE,//联网武器开始
        NETFRIEND_WEAPON_MIDDLE_UAV_QIQI_P,//奇奇-P
        NETFRIEND_WEAPON_END,//联网武器结束

        FEATURE_BEGIN,//特殊能力开始
        FEATURE_SMALL_SHILD,//小型能力
        FEATURE_MIDDLE_SHILD,//中型能力
        FEATURE_BIG_SHILD,//大型能力
        FEATURE_END,//特殊能力结束
        MATERIAL_BEGIN, //普通材料
        MATERIAL_ORE_FE,//铁矿
        MATERIAL_ORE_AG,//银矿
        MATERIAL_ORE_AU,//金矿
        MATERIAL_ORE_PD,//钯矿
        MATERIAL_ORE_RED_GEM,//红宝石

        MATERIAL_PROP_OLD_METAL,//废金属
        MATERIAL_PROP_WIN_MEDAL,//胜利勋章
        MATERIAL_PROP_LOSE_MEDAL,//被第一次落单时打趴下的勋章 只有一个耻辱残章
        MATERIAL_PROP_ENGINEA, //A引擎
        MATERIAL_PROP_ENGINEB, //B引擎
        MATERIAL_PROP_ENGINEC, //C引擎
        MATERIAL_PROP_ENGINED, //D引擎
        MATERIAL_END, //普通材料  

    }

    public int m_Price = 1;
    public string Name = "none";
    public string Perview = "none";
    public string PerfabPath = "none";
    public string Description = "我什么都不是";
    public ItemsType m_Type;
    /// <summary>
    /// createRandomItem borrows this as a running weight total, then resets the winner's count to
    /// 1.
    /// </summary>
    public int m_Number = 0;
    /// <summary>
    /// Weighted as (int)(rate × 1000) in createRandomItem, so 0.1 counts as 100.
    /// </summary>
    public float m_DropRate = 0.1f;

    public static string getItemEnumString(Item.ItemsType enumValue)
    {
        return enumValue.ToString();
    }

}
