/*
 * Gives the slot a feature picked by its size when it starts, then installs it through
 * switchFeature. switchFeature unloads the old feature, creates the feature's emitter prefab from
 * Resources under this slot, loads the feature and copies the ship's influence into it. Update and
 * fire then forward to the installed feature.
 */
using UnityEngine;

public class FeatureSlot : Slot{
    private Feature m_Feature;
    public Feature Feature {
        get {
            return m_Feature;
        }
    }
 
	// Use this for initialization
	void Start () {
        switch (Size)
        {
            case SlotSize.WEAPON_SIZE_SMALL:
                    m_Feature = new Shild(); 
                break;
            case SlotSize.WEAPON_SIZE_MIDDLE:
                    m_Feature = new ShildMiddle(); 
                break;
            case SlotSize.WEAPON_SIZE_BIG:
                    m_Feature = new ShildBig(); 
                break;
        }

        // m_Feature is already assigned above, so switchFeature calls unload on this same feature
        // before it loads it.
        switchFeature(m_Feature);
        m_Feature.SetSlot(this);
	}

    protected override void Update()
    {
        base.Update();
        m_Feature.update();
    }

    public void fire() { 
        if(m_Feature==null){return;}
        m_Feature.fire();
    }

    //切换武器，需要删除当前武器的资源
    public void switchFeature(Feature feature)
    { 
        if(m_Feature!=null){m_Feature.unload(this);}
        if(feature==null){return;}
     
        m_Feature = feature;
        EmiterObject = GameObject.Instantiate(Resources.Load<GameObject>(m_Feature.EmiterResource));
        EmiterObject.transform.SetParent(this.transform, false);

        m_Feature.load(this);

        if(m_Ship){ m_Feature.m_Influence = m_Ship.m_ShipStruct.m_Influence;}
    }
}
