/*
 * Personality trait that adds 0.2 to the ship's damage multiplier when InitShip applies it.
 */
using UnityEngine;

public class NiuBi : Character
{
    public NiuBi()
    {
        m_Kind = CharacterKind.CHARACTER_NIUBI;
        m_Name = "牛逼";
        m_Describe = "你是一个牛逼的人，你开炮总是能高出20%的伤害。";
    }

    public override CharacterKind InitShip(Ship ship)
    {
        ship.DamageMultiply += 0.2f;
        return m_Kind;
    }
}
