using Mirror;
using UnityEngine;

/// <summary>
/// Base of every projectile and drone. It flies along FlyDirection at CurFlyVelocity, Life is the
/// range left, and a hit on a hostile ship, shield, missile or drone deals its damage and goes off.
/// Online, the server moves it and clients follow the synced direction and speed.
/// </summary>
public class FlyItem : NetworkBehaviour
{
    public GameObject m_Ship;
    public string m_Influence;
    public Weapon m_Weapon;
    public WeaponSlot m_Slot;
    public float FlyVelocity;
    [SyncVar]
    public float CurFlyVelocity;
    [SyncVar]
    public Vector3 FlyDirection = Vector3.up;
    public float Life;
    public float Damage;
    public string WeaponClassName;
    public Weapon.DamageType WeaponType;
    public bool Death;
    public Callback OnBoomCallback;
    public string m_BoomEffect = "Perfabs/Effect/Boom";

    public GameObject Ship
    {
        get { return m_Ship; }
        set { m_Ship = value; }
    }
    public Vector3 NetworkFlyDirection
    {
        get { return FlyDirection; }
        set { SetSyncVar(value, ref FlyDirection, 1UL); }
    }
    public float NetworkCurFlyVelocity
    {
        get { return CurFlyVelocity; }
        set { SetSyncVar(value, ref CurFlyVelocity, 2UL); }
    }

    public virtual void Awake()
    {
    }

    public virtual void Start()
    {
    }

    // Listed for point defence while it flies; a drone (its own OnEnable) lists itself at launch.
    void OnEnable()
    {
        FlyItemManager.Instance.AddFlyItem(this);
    }

    void OnDisable()
    {
        FlyItemManager.Instance.RemoveFlyItem(this);
    }

    protected virtual void OnDestroy()
    {
    }

    public virtual void Update()
    {
        if (UtilsGame.IsOnline() && !UtilsGame.IsServer(gameObject))
        {
            Fly();
        }
    }

    /// <summary>
    /// One frame of flight; the distance flown comes off Life.
    /// </summary>
    protected void Fly()
    {
        transform.rotation = Quaternion.FromToRotation(Vector3.up, FlyDirection);
        Vector3 dp = FlyDirection * (CurFlyVelocity * Time.deltaTime);
        Life -= dp.magnitude;
        transform.position += dp;
    }

    public virtual void InitParameter(
        Vector3 position,
        Vector3 direction,
        float flyVelocity,
        float range,
        float damge,
        string weaponClassName,
        Weapon.DamageType dameageType,
        Ship ship,
        Weapon weapon)
    {
        transform.position = position;
        NetworkFlyDirection = direction.normalized;
        transform.rotation = Quaternion.FromToRotation(Vector3.up, FlyDirection);
        FlyVelocity = flyVelocity;
        NetworkCurFlyVelocity = flyVelocity;
        Life = range;
        Damage = damge;
        WeaponClassName = weaponClassName;
        WeaponType = dameageType;
        m_Ship = ship ? ship.gameObject : null;
        m_Influence = ship ? ship.m_ShipStruct.Influence : null;
        m_Weapon = weapon;
        Death = false;
    }

    /// <summary>
    /// True when this item may hit the collider: it runs here (server or offline), is not spent,
    /// and the collider is not part of its own ship.
    /// </summary>
    protected bool CanHit(Collider2D collision)
    {
        return !Death && !(UtilsGame.IsOnline() && !UtilsGame.IsServer(gameObject))
            && m_Ship && UtilsGame.IsNotOfShip(m_Ship.GetComponent<Ship>(), collision.gameObject);
    }

    protected virtual void OnTriggerEnter2D(Collider2D collision)
    {
        if (CanHit(collision) && CalcDamage(collision, m_Ship, Damage, WeaponType))
        {
            OnBoom();
        }
    }

    /// <summary>
    /// Deals damage to what the collider belongs to when it is hostile to the attacking ship: hit
    /// points off a missile, a blow to a drone, shield energy first and the rest off the structure
    /// of a ship. Returns false (nothing dealt) for friends and for anything else.
    /// </summary>
    public static bool CalcDamage(Collider2D collider, GameObject ship, float damage, Weapon.DamageType damageType)
    {
        GameObject obj = collider.gameObject;
        Ship attacker = ship ? ship.GetComponent<Ship>() : null;
        string influence = attacker ? attacker.m_ShipStruct.Influence : null;
        FlyItem item = obj.GetComponent<FlyItem>();
        if (item is MissileFunction || item is UAVFunction)
        {
            if (item.Death || !InfluenceMG.get().isHostile(influence, item.m_Influence))
            {
                return false;
            }
            MissileFunction missile = item as MissileFunction;
            if (missile)
            {
                missile.m_HP -= damage;
                if (missile.m_HP <= 0)
                {
                    missile.OnBoom();
                }
            }
            else
            {
                (item as UAVFunction).Boom(damage, damageType);
            }
            return true;
        }
        ShildFunction shild = obj.GetComponent<ShildFunction>();
        Ship target = shild ? UtilsGame.FindShip(obj) : obj.GetComponent<Ship>();
        if (!target || !InfluenceMG.get().isHostile(influence, target.m_ShipStruct.Influence))
        {
            return false;
        }
        if (shild)
        {
            damage = shild.OnDamage(damage, damageType);
        }
        if (damage > 0)
        {
            target.m_ShipStruct.StructurePoint -= damage;
        }
        return true;
    }

    /// <summary>
    /// Goes off where it is: the explosion (also on clients) and back to the pool.
    /// </summary>
    protected virtual void OnBoom()
    {
        Death = true;
        if (UtilsGame.IsOnline() && UtilsGame.IsServer(gameObject))
        {
            RpcOnBoomEffect(transform.position);
        }
        BoomEffect();
        BackToPool();
        if (OnBoomCallback != null)
        {
            OnBoomCallback();
        }
    }

    /// <summary>
    /// The range is spent: back to the pool without an explosion.
    /// </summary>
    protected virtual void OnRangeMax()
    {
        Death = true;
        BackToPool();
    }

    void BackToPool()
    {
        if (!BulletPool.get().Recycle(gameObject))
        {
            Destroy(gameObject);
        }
    }

    [ClientRpc]
    protected void RpcOnBoomEffect(Vector3 position)
    {
        SendRPCInternal(nameof(RpcOnBoomEffect), position);
    }

    protected void UserCode_RpcOnBoomEffect(Vector3 position)
    {
        if (UtilsGame.IsServer(gameObject))
        {
            return;
        }
        transform.position = position;
        BoomEffect();
    }

    protected virtual void BoomEffect()
    {
        GameObject boom = Instantiate(Resources.Load<GameObject>(m_BoomEffect));
        boom.transform.position = transform.position;
        boom.transform.localScale *= m_Weapon != null ? m_Weapon.m_ExplotionScale : 1f;
        Destroy(boom, 3f);
    }
}
