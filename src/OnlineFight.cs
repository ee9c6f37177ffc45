/*
 * Online battle level. The back button is hidden for clients that are not hosting, and
 * CheckComplete replaces the base rule with a scan of the room's player slots. The local player's
 * death loses with a lose medal; once every other player is dead, the local player gets a win
 * medal and succeeds.
 */
using UnityEngine;
using UnityEngine.UI;
using Mirror;
public class OnlineFight : Level
{
	public Button m_BackB;
    // Use this for initialization
    protected void Awake ()
	{

    }

    protected override void Start ()
	{
		base.Start ();

		if (UtilsGame.IsOnline() && !NetworkServer.active) {
			m_BackB.gameObject.SetActive (false);
		}
    }

	public void OnBackClicked ()
	{
        // A host returns everyone to the room, a pure client is told to wait, and a server without
        // a client also returns.
        if (NetworkServer.active && NetworkClient.isConnected)
        {
            ((OnlineManager)NetworkManager.singleton).ReturnToRoom();
		}
        else if (NetworkClient.isConnected)
        {

            MessageShow.Instance.Messaage("等下游戏结果吧！游戏完成后主机来组织回到房间页面");
        }
        else if (NetworkServer.active)
        {
            ((OnlineManager)NetworkManager.singleton).ReturnToRoom();
        }
    }

    protected override void CheckComplete()
    {
        if (!UtilsGame.IsOnline())
        {
            return;
        }
        OnlineManager nm = NetworkManager.singleton as OnlineManager;

        if (!nm)
        {
            return;
        }

        bool all = true;

        for (int i = 0; i < nm.roomSlots.Count; i++)
        {
            PlayerNetwork player = nm.roomSlots[i] as PlayerNetwork;

            if (!player.isLocalPlayer && !player.m_IsDeath)
            {
                all = false;
            }
            // A local death always loses, because it returns before the win check. The medal goes
            // to the loss panel and straight into the inventory.
            if (player.isLocalPlayer && player.m_IsDeath)
            {
                m_LoseItems.Add(ItemFactory.Instance.createItem(Item.ItemsType.MATERIAL_PROP_LOSE_MEDAL.ToString()));
                Player.Instance.addItem(Item.ItemsType.MATERIAL_PROP_LOSE_MEDAL, 1);
                OnLose();

                return;
            }
        }

        if (all)
        {
            m_GetItems.Add(ItemFactory.Instance.createItem(Item.ItemsType.MATERIAL_PROP_WIN_MEDAL.ToString()));
            OnSucceed();
        }
    }
}
