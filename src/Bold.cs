/*
 * Personality trait that adds 0.2 to the ship's forward speed multiplier when InitShip applies it.
 */
using UnityEngine;

public class Bold : Character
{
    public Bold()
    {
        m_Kind = CharacterKind.CHARACTER_BOLD;
        m_Name = "胆大";
        m_Describe = "你是一个大胆的家伙，所以你前进的速度增加20%";
    }

    public override CharacterKind InitShip(Ship ship)
    {
        ship.VelocityMutiple += 0.2f;
        return m_Kind;
    }
}
