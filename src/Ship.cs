using System.Collections.Generic;
using LitJson;
using Mirror;
using UnityEngine;

/// <summary>
/// A ship: its data, weapon slots, energy, skill cooldown, movement through its Rigidbody2D, and
/// saving. It is listed in ShipManager while it lives and destroys itself at 0 structure points.
/// </summary>
public class Ship : NetworkBehaviour
{
    public ShipStruct m_ShipStruct = new ShipStruct();
    // The Resources path of this ship's prefab, kept in saves and network messages.
    public string m_PerfabPath = "";
    public List<WeaponSlot> m_WeaponSlots = new List<WeaponSlot>();
    public bool m_FireLicense = true;
    public ShipCallback OnShipDestory = new ShipCallback();

    public float m_SkillCoolingTimeMax = 10;
    public float m_SkillCoolingTimeMaxMultiply = 1;
    public float SkillCoolingTimeCount;
    // True while the skill is held; PressSkill then runs each frame.
    public bool UseSkill;

    public float VelocityMutiple = 1;
    public float BackMoveMutiple = 1;
    public float SideMoveMutiple = 1;
    public float RotationMutiple = 1;
    public float CollisionDamageMutiple = 1;
    // Projectile speed, firing interval, damage, range and weapon turning angle of the weapons.
    public float ShotVelocityMutiple = 1;
    public float ShotVelocityMultiply = 1;
    public float DamageMultiply = 1;
    public float ShotRangeMultiply = 1;
    public float m_WeaponAngleMultiply = 1;

    [SyncVar]
    public bool m_UpdateNetwork;
    public bool Networkm_UpdateNetwork
    {
        get { return m_UpdateNetwork; }
        set { SetSyncVar(value, ref m_UpdateNetwork, 1UL); }
    }

    private bool m_IsDeath;
    private Rigidbody2D m_Rigidbody;

    public float SkillCoolingTimeMax
    {
        get { return m_SkillCoolingTimeMax * m_SkillCoolingTimeMaxMultiply; }
    }

    public bool SkillIsReady
    {
        get { return SkillCoolingTimeCount >= SkillCoolingTimeMax; }
    }

    /// <summary>
    /// Firepower (damage a second of the mounted weapons, multipliers included) times structure
    /// points over 1000.
    /// </summary>
    public float FightingCapacity
    {
        get
        {
            float firepower = 0;
            foreach (WeaponSlot slot in m_WeaponSlots)
            {
                if (slot.m_Weapon != null)
                {
                    firepower += slot.m_Weapon.Damage / slot.m_Weapon.ShutVelocity;
                }
            }
            return firepower * m_ShipStruct.StructurePoint / 1000f;
        }
    }

    protected virtual void Awake()
    {
        m_Rigidbody = GetComponent<Rigidbody2D>();
        // Inactive slots too: the shop reads clones that never become active.
        m_WeaponSlots = new List<WeaponSlot>(GetComponentsInChildren<WeaponSlot>(true));
        foreach (Slot slot in GetComponentsInChildren<Slot>(true))
        {
            slot.m_Ship = this;
        }
        SkillCoolingTimeCount = SkillCoolingTimeMax;
        ShipManager.Instance.AddShip(this);
    }

    protected void Start()
    {
        m_ShipStruct.Electric = m_ShipStruct.m_ElectricMax;
    }

    protected virtual void Update()
    {
        if (UseSkill && (!UtilsGame.IsOnline() || isServer))
        {
            PressSkill();
        }
    }

    // Energy, skill cooldown and death are kept late in the frame, so that they also run for ships
    // whose Update skips the base one (OutPost).
    void LateUpdate()
    {
        m_ShipStruct.Electric += m_ShipStruct.m_ElectricIncrement * Time.deltaTime;
        if (SkillCoolingTimeCount < SkillCoolingTimeMax)
        {
            SkillCoolingTimeCount += Time.deltaTime;
        }
        if (m_IsDeath || m_ShipStruct.StructurePoint > 0 || (UtilsGame.IsOnline() && !isServer))
        {
            return;
        }
        m_IsDeath = true;
        OnShipDestory.Invoke(this);
        if (UtilsGame.IsOnline())
        {
            NetworkServer.Destroy(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    protected virtual void OnDestroy()
    {
        ShipManager.Instance.RemoveShip(this);
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        Ship other = UtilsGame.FindShip(collision.gameObject);
        if (other && other != this)
        {
            // E.g. mass 50 at 4 units a second deals 20.
            other.m_ShipStruct.StructurePoint -= collision.relativeVelocity.magnitude * m_Rigidbody.mass * 0.1f * CollisionDamageMutiple;
        }
    }

    public virtual bool LaunchSkill()
    {
        if (!SkillIsReady)
        {
            return false;
        }
        SkillCoolingTimeCount = 0;
        return true;
    }

    /// <summary>
    /// The skill key's entry: an online client asks the server, otherwise the skill launches here.
    /// </summary>
    public virtual bool LaunchSkillInClient()
    {
        if (!SkillIsReady)
        {
            return false;
        }
        if (UtilsGame.IsOnline() && !isServer)
        {
            CmdLaunchSkill();
            SkillCoolingTimeCount = 0;
            return true;
        }
        return LaunchSkill();
    }

    [Command]
    public void CmdLaunchSkill()
    {
        SendCommandInternal(nameof(CmdLaunchSkill));
    }

    protected void UserCode_CmdLaunchSkill()
    {
        LaunchSkill();
    }

    public virtual bool PressSkill()
    {
        return false;
    }

    [Command]
    public void CmdSetUseSkill(bool useSkill)
    {
        SendCommandInternal(nameof(CmdSetUseSkill), useSkill);
    }

    protected void UserCode_CmdSetUseSkill(bool useSkill)
    {
        UseSkill = useSkill;
    }

    public virtual void OnChase()
    {
    }

    public virtual void OnFight()
    {
    }

    public virtual void OnRetreat()
    {
    }

    public virtual void fireByWeaponGourp(int groupIndex)
    {
        foreach (WeaponSlot slot in m_WeaponSlots)
        {
            if (slot.WeaponGroup == groupIndex)
            {
                slot.fire();
            }
        }
    }

    public virtual void FireUp(int groupIndex)
    {
    }

    public virtual void moveForward()
    {
        m_Rigidbody.AddForce(transform.up * m_ShipStruct.VelocityMax * VelocityMutiple);
    }

    public virtual void moveBack()
    {
        m_Rigidbody.AddForce(-transform.up * m_ShipStruct.VelocityMax * BackMoveMutiple);
    }

    public void moveLeft()
    {
        m_Rigidbody.AddForce(-transform.right * m_ShipStruct.VelocityMax * SideMoveMutiple);
    }

    public void moveRight()
    {
        m_Rigidbody.AddForce(transform.right * m_ShipStruct.VelocityMax * SideMoveMutiple);
    }

    /// <summary>
    /// Turns at scale (0..1) of the ship's rotation speed, in degrees a second.
    /// </summary>
    public void rotateLeft(float scale)
    {
        m_Rigidbody.angularVelocity = m_ShipStruct.RotateSpeedMax * RotationMutiple * scale;
    }

    public void rotateRight(float scale)
    {
        m_Rigidbody.angularVelocity = -m_ShipStruct.RotateSpeedMax * RotationMutiple * scale;
    }

    /// <summary>
    /// An impulse of force along direction.
    /// </summary>
    public void AddForce(Vector3 direction, float force)
    {
        m_Rigidbody.AddForce(direction.normalized * force, ForceMode2D.Impulse);
    }

    public void AddTorque(float torque)
    {
        m_Rigidbody.AddTorque(torque, ForceMode2D.Impulse);
    }

    /// <summary>
    /// Writes the slots' weapons and features into m_ShipStruct.
    /// </summary>
    public void UpdateStruct()
    {
        m_ShipStruct.m_Weapons.Clear();
        foreach (WeaponSlot slot in m_WeaponSlots)
        {
            m_ShipStruct.m_Weapons.Add(new WeaponSlotStruct
            {
                m_TypeS = slot.m_Weapon == null ? "" : slot.m_Weapon.m_Type.ToString(),
                m_GroupIndex = slot.WeaponGroup,
                m_IsAutoFire = slot.m_IsAutoFire,
                m_Angle = slot.m_Angle,
                m_CoolingTime = slot.ShutCooling,
                m_HasFireLicense = slot.m_FireLicense
            });
        }
        m_ShipStruct.m_Features.Clear();
        foreach (FeatureSlot slot in GetComponentsInChildren<FeatureSlot>(true))
        {
            if (slot.Feature != null)
            {
                m_ShipStruct.m_Features.Add(new FeatureSlotStruct { m_TypeS = slot.Feature.m_Type.ToString(), m_Switch = slot.Feature.m_Switch });
            }
        }
    }

    // Mounts the saved weapons and groups, slot by slot.
    void LoadWeapons(List<WeaponSlotStruct> weapons)
    {
        for (int i = 0; i < m_WeaponSlots.Count && i < weapons.Count; i++)
        {
            if (weapons[i] != null)
            {
                m_WeaponSlots[i].WeaponGroup = weapons[i].m_GroupIndex;
                m_WeaponSlots[i].switchWeapon(ItemFactory.Instance.createItem(weapons[i].m_TypeS) as Weapon);
            }
        }
    }

    public virtual JsonData save()
    {
        UpdateStruct();
        JsonData json = new JsonData();
        json["Perfab"] = m_PerfabPath;
        json["Struct"] = JsonMapper.ToObject(JsonMapper.ToJson(m_ShipStruct));
        return json;
    }

    /// <summary>
    /// Mounts the saved weapons; the saved struct replaces the prefab's only where LoadStruct is set.
    /// </summary>
    public virtual bool load(JsonData json)
    {
        if (!json.IsObject || !json.ContainsKey("Struct") || !json["Struct"].IsObject)
        {
            return false;
        }
        ShipStruct saved = JsonMapper.ToObject<ShipStruct>(json["Struct"].ToJson());
        if (m_ShipStruct.LoadStruct)
        {
            m_ShipStruct = saved;
        }
        LoadWeapons(saved.m_Weapons);
        return true;
    }

    public static Ship loadByJson(JsonData json)
    {
        if (!json.IsObject || !json.ContainsKey("Perfab"))
        {
            return null;
        }
        Ship ship = Create((string)json["Perfab"]);
        if (ship && !ship.load(json))
        {
            Destroy(ship.gameObject);
            return null;
        }
        return ship;
    }

    public ShipNetworkMessage SaveToNetworkMessage()
    {
        UpdateStruct();
        return new ShipNetworkMessage(m_ShipStruct, m_PerfabPath);
    }

    public static Ship LoadByNetworkMessage(ShipNetworkMessage message)
    {
        Ship ship = Create(message.m_ShipPath);
        if (ship)
        {
            // A copy, so that the message can place the ship again.
            ship.m_ShipStruct = JsonMapper.ToObject<ShipStruct>(JsonMapper.ToJson(message.m_ShipStruct));
            ship.LoadWeapons(ship.m_ShipStruct.m_Weapons);
        }
        return ship;
    }

    // Instantiates the ship prefab at path; null when there is none.
    static Ship Create(string path)
    {
        GameObject perfab = Resources.Load<GameObject>(path);
        if (perfab == null || perfab.GetComponent<Ship>() == null)
        {
            return null;
        }
        return Instantiate(perfab).GetComponent<Ship>();
    }
}
