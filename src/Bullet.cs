using UnityEngine;

/// <summary>
/// A round that flies straight to the end of its range. A piercing one (m_Pierce) deals its damage
/// and goes on.
/// </summary>
public class Bullet : FlyItem
{
    public bool m_Pierce;

    public override void Update()
    {
        base.Update();
        if (Death || UtilsGame.IsOnline() && !UtilsGame.IsServer(gameObject))
        {
            return;
        }
        Fly();
        if (Life <= 0)
        {
            OnRangeMax();
        }
    }

    protected override void OnTriggerEnter2D(Collider2D collision)
    {
        if (!m_Pierce)
        {
            base.OnTriggerEnter2D(collision);
        }
        else if (CanHit(collision) && CalcDamage(collision, m_Ship, Damage, WeaponType))
        {
            BoomEffect();
        }
    }
}
