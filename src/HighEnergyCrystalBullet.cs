/*
 * Spinning energy projectile whose hit points, damage, life, size and spin speed all scale from
 * one Energy value. Base movement follows m_IsEmit each frame. On the server or offline, its first
 * valid hit deals damage, plays a burst, hides the sprite and grows it. Half a second later the
 * object goes back to the pool or is destroyed, and the boom callback runs.
 */
using UnityEngine;

public class HighEnergyCrystalBullet : MissileFunction
{
    private bool m_Boom;
    private float m_BoomTimeCount;
    private float m_Energy; 
    //移动速度 轨迹 自带爆炸 攻击力(Energy?) 血量 大小
    //Energy 100 对应 HP 100%，Damage 25，Life 1，大小0.1，

    public bool m_IsEmit;

    public float Energy
    {
        get { return m_Energy; }
        set 
        {
            // Example: Energy 200 gives HP 2, Damage 50, Life 2, scale 0.2 on every axis and a
            // spin of 100 degrees per second.
            m_Energy = value;
            m_HP = m_Energy / 100.0f;
            Damage = m_Energy / 4.0f;
            Life = m_Energy / 100.0f;
            float scale = m_Energy / 1000.0f;
            transform.localScale = new Vector3(scale, scale, scale);
            m_RotationSpeed = m_Energy / 2.0f;
        }
    }

    //自转速度
    private float m_RotationSpeed = 10.0f;

    public override void Start()
    {
        m_IsUpdate = false;
        base.Start();
    }

    public override void Update()
    {
        m_IsUpdate = m_IsEmit;
        base.Update();
        // Online clients stop here after the base update, so only the server or an offline game
        // runs the spin, hit and timer logic.
        if (UtilsGame.IsOnline() && !UtilsGame.IsServer(gameObject))
        {
            return;
        }
        NetworkCurFlyVelocity = FlyVelocity;

        if (Death)
        {
            return;
        }

        //自转
        transform.rotation *= Quaternion.AngleAxis(m_RotationSpeed * Time.deltaTime, new Vector3(0, 0, 1));

        if(m_Boom)
        {
            m_BoomTimeCount += Time.deltaTime;
            // Counts time from the first hit; after 0.5 seconds the bullet is disabled, handed
            // back and the callback fires.
            if(m_BoomTimeCount > 0.5f)
            {
                m_BoomTimeCount = 0.0f;

                this.enabled = false;

                // If the pool does not accept the object, it is destroyed instead.
                if (!BulletPool.get().Recycle(gameObject))
                {
                    Destroy(gameObject);
                }

                if (OnBoomCallback != null)
                {
                    OnBoomCallback();
                }                
            }
        }        
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    //爆炸
    protected override void BoomEffect()
    {
        base.BoomEffect();        
    }


    protected override void OnTriggerEnter2D(Collider2D collision)
    {

        if (UtilsGame.IsOnline() && !UtilsGame.IsServer(gameObject))
        {
            return;
        }

        // Contacts that fail IsNotOfShip against the owner ship are ignored, with no damage and no
        // burst.
        if (!UtilsGame.IsNotOfShip(m_Ship.GetComponent<Ship>(), collision.gameObject))
        {
            return;
        }

        // Damage is dealt on every valid contact, even after the burst has started, because m_Boom
        // only gates the burst and the growth.
        FlyItem.CalcDamage(collision, m_Ship, Damage, WeaponType);

        if (!m_Boom)
        {
            // The server sends the burst position to clients and also plays the burst locally;
            // offline, it only plays locally.
            if (UtilsGame.IsOnline() && UtilsGame.IsServer(gameObject))
            {
                RpcOnBoomEffect(this.transform.position);
            }
            BoomEffect();
            GetComponent<SpriteRenderer>().enabled = false;
            // The 1.3 times growth happens once, on the first hit only.
            transform.localScale *= 1.3f;
        }

        m_Boom = true;
    }
 
    // 爆炸了
    protected override void OnBoom()
    {
        // Unlike the hit path, this path recycles the bullet at once, with no half-second delay.
        if (UtilsGame.IsOnline() && UtilsGame.IsServer(gameObject))
        {
            RpcOnBoomEffect(this.transform.position);
        }
        BoomEffect();

        if (!BulletPool.get().Recycle(gameObject))
        {
            Destroy(gameObject);
        }
        if (OnBoomCallback != null)
        {
            OnBoomCallback();
        }
    }

    private void MirrorProcessed() { }
}
