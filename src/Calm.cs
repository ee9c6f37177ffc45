/*
 * Personality trait that moves eight ship modifiers by 0.05 each: shot interval and skill cooldown
 * are lowered, and the others are raised.
 */
using UnityEngine;

public class Calm : Character
{
    public Calm()
    {
        m_Kind = CharacterKind.CHARACTER_CALM;
        m_Name = "冷静";
        m_Describe = "你是一个冷静的人，你总是能理性的思考，这份冷静让你感觉你总是比别人强5%";
    }

    public override CharacterKind InitShip(Ship ship)
    {
        ship.ShotVelocityMultiply -= 0.05f;//缩短发射时间，增加射击速度
        ship.VelocityMutiple += 0.05f;//增加舰船移动速度
        ship.m_ShipStruct.m_StructMultiply += 0.05f;//增加护盾值
        ship.DamageMultiply += 0.05f;//增加伤害
        ship.ShotRangeMultiply += 0.05f; //增加射击范围
        ship.m_SkillCoolingTimeMaxMultiply -= 0.05f;//减少技能冷却时间
        ship.BackMoveMutiple += 0.05f;//增加后退移动速度
        ship.m_WeaponAngleMultiply += 0.05f;//增加转向角度
        return m_Kind;
    }
}
