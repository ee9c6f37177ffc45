/*
 * Personality trait that adds 0.2 to the ship's backward movement speed multiplier.
 */
using UnityEngine;

public class Timid : Character
{
    public Timid()
    {
        m_Kind = CharacterKind.CHARACTER_TIMID;
        m_Name = "胆小";
        m_Describe = "你是一个胆小的家伙，所以你后退的速度增加20%";
    }

    public override CharacterKind InitShip(Ship ship)
    {
        ship.BackMoveMutiple += 0.2f;
        return m_Kind;
    }
}
