/*
 * Drone flight item launched from a weapon slot. On each server frame it picks a target by state,
 * turns toward it at a fixed angular rate, moves forward and spends Life by the distance flown.
 * FixedUpdate picks the nearest active hostile ship when there is no target, and setting Target
 * forces the fight state. With no ammo left, or Life below 25, the drone returns; touching its
 * launch slot then recycles it. Losing its HP or its mother ship blows it up and removes it.
 */
using System;
using UnityEngine;

public class UAVFunction : FlyItem
{
    public enum State
    {
        //战斗，随时向目标开炮
        STATE_FIGHT,

        //保护，保护战舰，靠近战舰，不接近 如果离战舰过远自动转向战舰
        STATE_PROTECTED,

        //返航，回到战舰
        STATE_BACK
    };

    public WeaponSlot m_SlotOfUVA;
    public GameObject m_Target;

    /// <summary>
    /// Setting a target also passes it to the drone's own slot and forces STATE_FIGHT, even while
    /// the drone is returning. If ammo or Life is low, Update switches back to STATE_BACK on the
    /// next frame.
    /// </summary>
    public GameObject Target
    {
        get { return m_Target; }
        set 
        {
            m_Target = value;
            if(m_SlotOfUVA)
            {
                m_SlotOfUVA.Target = value;
            }
            m_State = State.STATE_FIGHT;
        }
    }


    public float KeepDistanceWithMother = 10;
    /// <summary>
    /// Counts shots left; each fire callback from m_SlotOfUVA takes one, and InitParameter resets
    /// it to 1.
    /// </summary>
    public int m_AmmoCapacity = 1; //弹药量    

    public float m_HP;
    public State m_State = State.STATE_FIGHT;

    public bool RotaDir;
    public bool SelfDestruct;

    public override void Awake()
    {
        // Every shot from the drone's own slot then lowers m_AmmoCapacity, so m_SlotOfUVA must
        // already be assigned when Awake runs.
        m_SlotOfUVA.OnFireCallback = OnFireCallback;
        m_SlotOfUVA.hasFixedWeapon();
    }

    private void OnEnable()
    {
    }


    public override void Start()
    {
        // Boom subtracts scaled damage from this starting value.
        m_HP = 111.0f;
        base.Start();
    }

    public override void Update()
    {
        base.Update();
        if (UtilsGame.IsOnline() && !UtilsGame.IsServer(gameObject))
        {
            return;
        }

        if (Death)
        {
            return;
        }

        //母舰已经炸了
        if (m_Ship == null)
        {
            // With the mother ship gone, the drone blows itself up instead of flying on.
            OnBoom();
            return;
        }

        //弹药耗尽或剩余航程低于25，返航
        if (m_AmmoCapacity <= 0 || Life < 25.0f)
        {
            m_State = State.STATE_BACK;
        }

        // Starts as the fight target; the state switch below may replace it with the mother ship
        // or the launch slot.
        GameObject target = Target;
        NetworkCurFlyVelocity = FlyVelocity;

        switch (m_State)
        {
            case State.STATE_PROTECTED:
                target = m_Ship;
                break;
            case State.STATE_BACK:
                target = m_Slot.gameObject;
                NetworkCurFlyVelocity = Mathf.Clamp((m_Slot.transform.position - transform.position).magnitude/3, 0.1f , 1) * FlyVelocity;
                // Return speed ends up as CurFlyVelocity, but never less than 1.5.
                NetworkCurFlyVelocity = Mathf.Max(CurFlyVelocity, 1.5f);
                break;
            case State.STATE_FIGHT:
                break;
            default:
                break;
        }

        // Fills in the slot's owner once the mother ship is known; on later frames the slot
        // already has one, so this is skipped.
        if (m_SlotOfUVA && m_Ship && !m_SlotOfUVA.m_Ship)
        {
            m_SlotOfUVA.m_Ship = m_Ship.GetComponent<Ship>();
        }     

        if (target)
        {
            //当前飞机到目标的向量
            Vector3 targetVector = target.transform.position - transform.position;
            float dis = targetVector.magnitude;

            if (m_SlotOfUVA.m_Weapon is Missile)
            { 
                // Missile fire license depends on distance: with range 30, the missile may fire
                // beyond 10 units. The ammo check at the end of Update then overwrites the
                // license.
                if((m_SlotOfUVA.m_Weapon as Missile).ShutRange/3.0f < dis)
                {
                    m_SlotOfUVA.m_FireLicense = true;
                }
                else
                {
                    m_SlotOfUVA.m_FireLicense = false;
                }

                (m_SlotOfUVA.m_Weapon as Missile).m_Target = m_Target;
            }



            //当前飞机到目标的转向量，用来判断左转还是右转
            //飞机到目标角度转动取代速度方向上的圆周角 计算前进方向
            //飞机在飞过去的时候采用绕行的方式

            float trunVelocity = 100;
            // When m_Weapon is not a UAV, the drone turns at 100 degrees per second and is not
            // treated as a fighter.
            bool isFighter = false;
            UAV uav = m_Weapon as UAV;
            if (uav != null)
            {
                trunVelocity = uav.m_TrunVelocity;
                isFighter = uav.m_UAVType == UAV.UAVType.TYPE_FIGHT;
            }
           
            // The sign of z gives the side. Flying up (0,1) with the target to the right (1,0)
            // gives z = 1, so the drone turns clockwise toward it.
            Vector3 turnVector = Vector3.Cross(targetVector, FlyDirection);

            if (SelfDestruct)
            {
                // Self-destructing drones aim straight at the target, with no limit on turn rate.
                NetworkFlyDirection = targetVector.normalized;
            }
            else
            {
                // Fighters inside 70% of the slot weapon's range circle the target instead of
                // closing in. The turn is measured against the target vector's perpendicular, and
                // RotaDir picks the side.
                float maxShotRange = m_SlotOfUVA.m_Weapon.ShutRange * 0.7f;
                if (isFighter && dis < maxShotRange && m_State == State.STATE_FIGHT)
                {
                    if (RotaDir)
                    {
                        turnVector = Vector3.Cross(Vector3.Cross(targetVector, Vector3.forward), FlyDirection);
                    }
                    else
                    {
                        turnVector = -Vector3.Cross(Vector3.Cross(targetVector, Vector3.forward), FlyDirection);
                    }
                }

                if (turnVector.z >= 0)
                {
                    // Each frame the drone turns trunVelocity times deltaTime degrees; for
                    // example, 100 at 0.02 s gives a 2 degree turn.
                    NetworkFlyDirection = Quaternion.AngleAxis(trunVelocity * Time.deltaTime, new Vector3(0, 0, -1)) * FlyDirection;
                }
                else
                {
                    NetworkFlyDirection = Quaternion.AngleAxis(trunVelocity * Time.deltaTime, new Vector3(0, 0, 1)) * FlyDirection;
                }
            }
        }
        else
        {
            // With no target, the drone protects, so on the next frame it steers toward the mother
            // ship unless FixedUpdate finds a target first.
            m_State = State.STATE_PROTECTED;
        }

        //让当前子弹朝着sight移动
        transform.rotation = Quaternion.FromToRotation(Vector3.up, FlyDirection);
        // Life falls by the distance moved, so it acts as remaining range and triggers the return
        // below 25.
        Vector3 dp = FlyDirection * (CurFlyVelocity * Time.deltaTime);
        Life -= dp.magnitude;
        transform.position += dp;

        if (m_SlotOfUVA)
        {
            // Fire license is reset every frame to whether any ammo remains.
            m_SlotOfUVA.m_FireLicense = m_AmmoCapacity > 0;
        }
    }
 
    public void FixedUpdate()
    {
        if (UtilsGame.IsOnline() && !UtilsGame.IsServer(gameObject))
        {
            return;
        }
        // The search runs only with no target and a known influence, and it skips inactive or
        // non-hostile ships.
        if (!Target)
        {
            if (m_Influence != null)
            {
                float minDis = 1e12f;
                for (int index = 0; index < ShipManager.Instance.NumShips; ++index)
                {
                    Ship otherShip = ShipManager.Instance.GetShip(index);
                    if (otherShip.gameObject.activeSelf && InfluenceMG.get().isHostile(m_Influence, otherShip.m_ShipStruct.Influence))
                    {
                        Vector3 otherShipVect = otherShip.transform.position - transform.position;
                        float dis = otherShipVect.magnitude;
                        if (dis < minDis)
                        {
                            minDis = dis;
                            // Each closer ship is assigned through Target, which also updates the
                            // slot and the state; the last assignment is the nearest ship.
                            Target = otherShip.gameObject;
                        }
                    }
                }
            }
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    //收到子弹攻击，爆炸
    public void Boom(float damage, Weapon.DamageType damageType)
    {
        //无人机 动能伤害减半 爆炸伤害翻番
        if (damageType == Weapon.DamageType.TYPE_KINETIC)
        {
            // Kinetic damage is halved and explosion damage doubled: 40 kinetic removes 20 HP,
            // while 40 explosive removes 80.
            damage /= 2.0f;
        }
        else if (damageType == Weapon.DamageType.TYPE_EXPLOSION)
        {
            damage *= 2.0f;
        }
        m_HP -= damage;


        //自身被摧毁
        if (m_HP <= 0)
        {
            // From 111 HP, one 56-point explosion (112 after doubling) is enough to destroy the
            // drone.
            OnBoom();
        }
    }

    protected override void OnTriggerEnter2D(Collider2D collision)
    {
        if (UtilsGame.IsOnline() && !UtilsGame.IsServer(gameObject))
        {
            return;
        }

        // Only a returning drone that touches its own launch slot is recycled; touching the slot
        // in any other state does nothing here.
        if (m_Slot != null && collision.gameObject == m_Slot.gameObject && m_State == State.STATE_BACK)
        {
             //碰到母舰，消失  
            OnRangeMax();
            OnRecycleUAV();
        }
        
        // Drones that do not self-destruct never reach the base trigger handling, so their other
        // contacts do nothing.
        if (SelfDestruct)
        {
            //自爆线路
            base.OnTriggerEnter2D(collision);
            return;
        }
    }
    public override void InitParameter(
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
        // Reset on each launch, so a recycled drone starts again with one shot and no
        // self-destruct.
        m_AmmoCapacity = 1;
        SelfDestruct = false;

        //是否往右偏
        float speedFactor = UnityEngine.Random.Range(0.9f, 1.1f);
        // The same roll sets the circling side: a factor of 1.05 sets RotaDir to true, while 0.95
        // or exactly 1.0 sets it to false.
        flyVelocity *= speedFactor;
        if (speedFactor > 1.0f)
        {
            RotaDir = true;
        }
        else
        {
            RotaDir = false;
        }

        base.InitParameter(position, direction, flyVelocity, range, damge, weaponClassName, dameageType, ship, weapon);
        // Registered here, then removed from FlyItemManager in both the destroy path and the
        // recycle path.
        FlyItemManager.Instance.AddFlyItem(this);

        m_State = State.STATE_FIGHT;

        if(null != m_SlotOfUVA)
        {
            // Marks the drone's own slot as ready to fire for the new flight.
            m_SlotOfUVA.m_FireReady = true;
        }
    }

    //子弹爆炸了
    protected override void OnBoom()
    {
        base.OnBoom();
        OnDesctroyUAV();
    }

    private void OnDesctroyUAV()
    {
        // The destroy path tells the UAV weapon to drop this drone, while the recycle path below
        // hands it back through Recycle.
        UAV uav = m_Weapon as UAV;
        if(uav != null)
        {
            uav.RemoveUAV(this);
        }

        FlyItemManager.Instance.RemoveFlyItem(this);
    }

    private void OnRecycleUAV()
    {
        UAV uav = m_Weapon as UAV;
        if (uav != null)
        {
            uav.Recycle(this);
        }

        FlyItemManager.Instance.RemoveFlyItem(this);
    }

    private void OnFireCallback()
    {
        m_AmmoCapacity -= 1;
    }


    private void MirrorProcessed() { }
}
