/*
 * Base for missile weapons. Fire stores the firing ship's Ship component and lets Weapon.Fire
 * create the projectile. If the result is a MissileFunction, it copies the weapon's hit points and
 * current target onto it. The fields below are defaults that subclasses override.
 */
using UnityEngine;

public class Missile : Weapon
{
    public float m_TrunVelocity = 160f;
    public float m_Hp = 10f;
    public GameObject m_Target;
    public float m_Acceleration = 1.0f;

    public override FlyItem Fire(GameObject ship, WeaponSlot slot, Vector3 position, Vector3 direction)
     {
        if (ship)
        {
            m_Ship = ship.GetComponent<Ship>();
        }
        FlyItem f = base.Fire(ship, slot, position, direction);
        MissileFunction missile = f as MissileFunction;
        if (missile)
        {
            missile.m_HP = m_Hp;
            missile.m_Target = m_Target;
        }
        return f;
    }
}
