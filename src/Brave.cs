/*
 * Personality trait that adds 0.2 to the ship's structure multiplier, then refills structure
 * points to the raised maximum.
 */
using UnityEngine;

public class Brave : Character
{
    public Brave()
    {
        m_Kind = CharacterKind.CHARACTER_BRAVE;
        m_Name = "勇敢";
        m_Describe = "你是一个勇敢的家伙，冲在最前面，所以你的朋友总是在你的舰船上多加了20%的结构。";
    }

    public override CharacterKind InitShip(Ship ship)
    {
        ship.m_ShipStruct.m_StructMultiply += 0.2f;
        // The refill must come after the multiplier change so the current value matches the new
        // maximum.
        ship.m_ShipStruct.StructurePoint = ship.m_ShipStruct.StructurePointMax;//护盾直接出结构值，不是乘法
        return m_Kind;
    }
}
