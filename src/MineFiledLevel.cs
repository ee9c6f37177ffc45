/*
 * Mining level. A trigger region tracks which stones are inside through enter and exit callbacks
 * wired in Awake, and closing the level through OnClose or any success pays out for the stones
 * inside at that moment. Entering and leaving each show a message and play an optional sound.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 采矿场 回收区域
/// </summary>
public class MineFiledLevel : Level
{
	public CollsionCallback m_RecycleRegion;
	public AudioSource m_RecycleSound;
	public AudioSource m_UnrecycleSound;

    List<Stone> m_RecycleStones = new List<Stone>();
    // Use this for initialization
    protected void Awake ()
	{
		// Wired in Awake so the callbacks are set before trigger events arrive.
		m_RecycleRegion.OnTrigger2DEnterCallback = OnRecycleRegionEnter;
		m_RecycleRegion.OnTrigger2DExitCallback =	OnRecycleRegionLeave;
	}


	protected override void Start ()
	{
		base.Start ();
    

    }
	// Update is called once per frame
	protected override void Update ()
	{
		base.Update ();
    
    }

	public virtual void OnStart ()
	{
      
    }

	public override void OnSucceed ()
	{
        // Only stones in the region at closing pay out. LEVLE_1 stones become material items and
        // non-materials are skipped; higher levels become ships. This runs before base.OnSucceed
        // so the items are included.
        for(int i=0;i<m_RecycleStones.Count;i++)
        {
            if(m_RecycleStones[i].m_StoneLevel==Stone.StoneLevel.LEVLE_1)
            {
                if (ItemFactory.Instance.IsMaterial(ItemFactory.Instance.GetItemType(m_RecycleStones[i].m_Kind)))
                    m_GetItems.Add(ItemFactory.Instance.createItem(m_RecycleStones[i].m_Kind.ToString()));
            }
            else if(m_RecycleStones[i].m_StoneLevel>Stone.StoneLevel.LEVLE_1 )
            {
                Player.Instance.addShip(m_RecycleStones[i]);
            }
               
           
               
        }
	    
	
        base.OnSucceed ();

        MessageShow.Instance.Messaage("大型石头都放在船坞了，你可以在商店出售这些大型石头。",new Vector4(0,1,0,1));
    }

	

	protected override void OnLose ()
	{
		base.OnLose ();
	
	}

	void OnRecycleRegionEnter (Collider2D collider)
	{
		Stone stone = collider.gameObject.GetComponent<Stone> ();
		if (!stone) {
			return;
		}
	    // Entries are not deduplicated; Remove on exit takes out one occurrence.
	    m_RecycleStones.Add(stone);
	    MessageShow.Instance.Messaage ("回收矿石:\"" + stone.m_ShipStruct.m_Name + "\"",new Vector4(0,1,0,1));
		if (m_RecycleSound) {
			m_RecycleSound.Play ();
		}
	}

	void OnRecycleRegionLeave (Collider2D collider)
	{
		Stone stone = collider.gameObject.GetComponent<Stone> ();
		if (!stone) {
			return;
		}
	     // A stone that leaves before closing earns nothing.
	     m_RecycleStones.Remove(stone);
		MessageShow.Instance.Messaage ("移除矿石:\"" + stone.m_ShipStruct.m_Name + "\"",new Vector4(1f,0.3f,0.5f,1));
		if (m_UnrecycleSound) {
			m_UnrecycleSound.Play ();
		}
	}

	public void OnClose ()
	{
		// Closing counts as success, so the stones now in the region are paid out.
		OnSucceed ();
	}
}
