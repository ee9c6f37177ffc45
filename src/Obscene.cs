/*
 * Personality trait that adds 0.2 to the ship's shot range multiplier when InitShip applies it.
 */
using UnityEngine;

public class Obscene : Character
{
    public Obscene()
    {
        m_Kind = CharacterKind.CHARACTER_OBSCENE;
        m_Name = "猥琐";
        m_Describe = "你是一个猥琐的人，你总是躲在很远的敌方开炮，原因是你偷偷改装了炮管，使得射程增加20%";
    }

    public override CharacterKind InitShip(Ship ship)
    {
        ship.ShotRangeMultiply += 0.2f;
        return m_Kind;
    }
}
