/*
 * Personality trait that adds 0.2 to the ship's weapon angle multiplier and changes no other ship
 * value.
 */
using UnityEngine;

public class Change : Character
{
    public Change()
    {
        m_Kind = CharacterKind.CHARACTER_CHANGED;
        m_Name = "善变";
        m_Describe = "你是一个善变的人，你的武器同样比别人善变大概20%左右";
    }

    public override CharacterKind InitShip(Ship ship)
    {
        //武器善变 武器转向速度加强
        ship.m_WeaponAngleMultiply += 0.2f;
        return m_Kind;
    }
}
