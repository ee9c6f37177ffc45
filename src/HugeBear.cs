/*
 * Sends an expanding shock ring out from the ship that pushes nearby ships away and turns
 * projectiles back outward. LaunchSkill activates the trigger object and starts the ring growing.
 * The enter and exit callbacks, which run only on the server when online, keep m_FlickObjs as the
 * set of objects inside. UpdateSkill grows the ring to m_ShockRange, then shrinks it by 2 per
 * second, and every 0.3 s pushes the listed ships and redirects the listed projectiles. When the
 * scale drops below zero the trigger is hidden and the list is cleared.
 */
using UnityEngine;
using Mirror;
using Mirror.RemoteCalls;

public class HugeBear : Ship
{
    /// <summary>
    /// Largest ring scale, and also the distance at which the push falls to zero.
    /// </summary>
    private float m_ShockRange = 16;
    /// <summary>
    /// Push force at the ship's centre, which falls off linearly with distance.
    /// </summary>
    private float m_ShockDensity = 200;
    private float m_CurrentShockRange;
    private bool m_Start;
    public CollsionCallback m_CollsionCallback;
    private System.Collections.Generic.List<GameObject> m_FlickObjs = new System.Collections.Generic.List<GameObject>();
    public AudioSource m_SkillAudio;
    private float m_FlickTiemCount;

    protected override void Awake()
    {
        base.Awake();
        m_CollsionCallback.OnTrigger2DEnterCallback = new CallbackCollider2D(OnCollsionCallback);
        m_CollsionCallback.OnTrigger2DExitCallback = new CallbackCollider2D(OnCollsionExitCallback);
    }

    protected override void Update()
    {
        base.Update();
        UpdateSkill();
    }

    private void UpdateSkill()
    {
        if (m_Start)
        {
            // The growth rate is ten times the remaining distance, clamped to 5..16: at scale 0
            // the ring grows 16 per second, and at 15.8 it grows 5 per second.
            m_CurrentShockRange += Time.deltaTime * Mathf.Clamp(m_ShockRange * 10 - m_CurrentShockRange * 10, 5f, m_ShockRange);
            if (m_CurrentShockRange > m_ShockRange)
            {
                m_Start = false;
            }
            m_CollsionCallback.gameObject.transform.localScale = new Vector3(m_CurrentShockRange, m_CurrentShockRange, m_CurrentShockRange);
        }
        else
        {
            // This runs every frame even when idle, so the value keeps falling; only the active
            // check below hides the object.
            m_CurrentShockRange -= Time.deltaTime * 2f;
            m_CollsionCallback.gameObject.transform.localScale = new Vector3(m_CurrentShockRange, m_CurrentShockRange, m_CurrentShockRange);
        }

        if (m_CollsionCallback.gameObject.activeSelf)
        {
            m_FlickTiemCount += Time.deltaTime;
            // Pushes come as pulses every 0.3 s; LaunchSkill sets the counter to 1 so the first
            // pulse fires on the first active frame.
            if (m_FlickTiemCount > 0.3f)
            {
                m_FlickTiemCount = 0;
                foreach (GameObject obj in m_FlickObjs)
                {
                    // Objects destroyed while inside stay in the list as null and are skipped.
                    if (obj)
                    {
                        Ship ship = obj.GetComponent<Ship>();
                        if(ship)
                        {
                            Vector3 dir = ship.transform.position - transform.position;
                            float depth = m_ShockRange - dir.magnitude;

                            if (ship && depth > 0)
                            {
                                // Linear falloff: a ship 4 units away gets (16 - 4) / 16 * 200 =
                                // 150.
                                float force = depth / m_ShockRange * m_ShockDensity;
                                ship.AddForce(dir, force);

                            }
                        }

                        FlyItem flyitem = obj.GetComponent<FlyItem>();
                        if (flyitem)
                        {
                            Vector3 dir = flyitem.transform.position - transform.position;
                            flyitem.NetworkFlyDirection = dir.normalized;
                            // Reassigning m_Ship makes the projectile belong to this ship, so the
                            // enter filter then ignores it.
                            flyitem.m_Ship = gameObject;
                        }

                    }
                }
            }
        }

        if (m_CurrentShockRange < 0 && m_CollsionCallback.gameObject.activeSelf)
        {
            m_CollsionCallback.gameObject.SetActive(false);
            m_FlickObjs.Clear();
        }

    }


    public override bool LaunchSkillInClient()
    {
        return base.LaunchSkillInClient();
    }

    public override bool LaunchSkill()
    {
        if (base.LaunchSkill() == false)
        {
            return false;
        }

        m_Start = true;
        m_CurrentShockRange = 0;
        m_CollsionCallback.gameObject.transform.localScale = new Vector3(1, 1, 1);
        m_CollsionCallback.gameObject.SetActive(true);
        m_SkillAudio.Play();
        m_FlickTiemCount = 1;
        return true;
    }

    private void OnCollsionCallback(Collider2D value)
    {
        if (UtilsGame.IsOnline() && !UtilsGame.IsServer(this.gameObject))
        {
            return;
        }
        Ship other = value.gameObject.GetComponent<Ship>();
        FlyItem flyItem = value.gameObject.GetComponent<FlyItem>();
        // Since && binds tighter than ||, this accepts any other ship, or any projectile not owned
        // by this ship.
        if (other && value.gameObject != gameObject || flyItem && flyItem.m_Ship != gameObject)
        {
            m_FlickObjs.Add(value.gameObject);
        }
    }

    private void OnCollsionExitCallback(Collider2D value)
    {
        if (UtilsGame.IsOnline() && !UtilsGame.IsServer(this.gameObject))
        {
            return;
        }
        m_FlickObjs.Remove(value.gameObject);
    }

    public override void OnChase()
    {
        if (SkillIsReady)
        {
            LaunchSkill();
        }
    }

    public override void OnFight()
    {
        if (SkillIsReady)
        {
            LaunchSkill();
        }
    }

    public override void OnRetreat()
    {
        if (SkillIsReady)
        {
            LaunchSkill();
        }
    }
}
