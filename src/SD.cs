/*
 * Personality trait that lowers the ship's skill cooldown multiplier by 0.2 when applied.
 */
using UnityEngine;

public class SD : Character
{
    public SD()
    {
        m_Kind = CharacterKind.CHARACTER_SD;
        m_Name = "沙雕";
        m_Describe = "你是一个沙雕，你放技能总是能比别人快20%。";
    }

    public override CharacterKind InitShip(Ship ship)
    {
        ship.m_SkillCoolingTimeMaxMultiply -= 0.2f;
        return m_Kind;
    }
}
