/*
 * Base class for equippable features: the Switch property routes turning on and off to the virtual
 * open and close hooks, SetSlot records the owning FeatureSlot, and subclasses override fire,
 * update, load and unload to act.
 */
using UnityEngine;

public class Feature: Item {
    public string EmiterResource = "Perfabs/Feature/Small/LightMachineGun";
    public string EffectResource = "Perfabs/Bullet/LiveBullet";
    public FeatureSlot m_Slot;
    public string m_Influence;
    public float m_ResetCooling = 0;
    public float m_ResetCoolingMax = 16.5f;
    public bool m_Switch;
    //0关闭 1启动
    public bool Switch
    {
        get
        {
            return m_Switch;
        }
        // The setter calls open or close on every assignment, even when the value is unchanged.
        set
        {
            m_Switch = value;
            if (m_Switch)
            {
                open();
            }
            else
            {
                close();
            }
        }
    }
    /// <summary>
    /// 开始发射武器
    /// </summary>
    public virtual void fire()
    {
    }
    public virtual void open()
    {
    }
    public virtual void close()
    {

    }
    public virtual void SetSlot(FeatureSlot slot)
    {
        m_Slot = slot;
    }
    public virtual int update()
    {
        return 1;
    }
    public virtual void load(FeatureSlot slot)
    {

    }
    public virtual void unload(FeatureSlot slot)
    {

    }
}
