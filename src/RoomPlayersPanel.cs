/*
 * Keeps a lobby panel in step with the OnlineManager's room slots and sends the local player's
 * ready choice to the server. Each frame, Update adds a RoomPlayerItem for any slot not yet
 * listed, and it shows the start button only while allPlayersReady holds. The ready and cancel
 * buttons swap visibility, disconnect stops whichever of host, client or server is running, and
 * start checks readiness and player count before changing to the game.
 */
using Mirror;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RoomPlayersPanel : MonoBehaviour
{
    public Button m_ReadyButton;
    public Button m_CancleReadyButton;
    public Button m_StartGameButton;

    public GameObject m_List;
    public RoomPlayerItem m_PlayerItemPerfab;

    public List<RoomPlayerItem> m_PlayerItems = new List<RoomPlayerItem>();
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // With no OnlineManager singleton, no rows are made and the start button is left as it is.
        var manager = NetworkManager.singleton as OnlineManager;
        if (!manager)
        {
            return;
        }
        for (int i = 0; i < manager.roomSlots.Count; ++i)
        {
            bool listed = false;
            // Rows are matched by reference, so each slot is compared with every item; if 2 of 3
            // slots already have rows, one new row is made. Update only adds rows, so a slot that
            // leaves keeps its row here.
            for (int j = 0; j < m_PlayerItems.Count; ++j)
            {
                if (m_PlayerItems[j].m_Player == manager.roomSlots[i] as PlayerNetwork)
                {
                    listed = true;
                }
            }

            if (!listed)
            {
                RoomPlayerItem item = Instantiate(m_PlayerItemPerfab);
                item.m_Player = manager.roomSlots[i] as PlayerNetwork;
                item.transform.SetParent(m_List.transform);
                // SetParent keeps world scale by default, so the scale is set back to 1 after
                // reparenting under the list.
                item.transform.localScale = new Vector3(1,1,1);
                item.m_Panel = this;
                m_PlayerItems.Add(item);
            }
        }
        // SetActive is called only when the state differs, not on every frame.
        if(manager.allPlayersReady != m_StartGameButton.gameObject.activeSelf)
        {
            m_StartGameButton.gameObject.SetActive(manager.allPlayersReady);
        }
    }

    public void OnReadyClicked()
    {
        var player = Player.Instance.m_PlayerNetwork;
        if(player)
        {
            player.CmdChangeReadyState(true);
        }
        m_ReadyButton.gameObject.SetActive(false);
        m_CancleReadyButton.gameObject.SetActive(true);
    }

    public void OnCancleReadyClicked()
    {
        var player = Player.Instance.m_PlayerNetwork;
        if (player)
        {
            player.CmdChangeReadyState(false);
        }
        m_CancleReadyButton.gameObject.SetActive(false);
        m_ReadyButton.gameObject.SetActive(true);
    }

    public void OnDisconnectClicked()
    {
        // When both flags are true, this instance is the host. Host and server also stop
        // RoomListFindout discovery, but a plain client does not.
        if (NetworkServer.active && NetworkClient.isConnected)
        {
            NetworkManager.singleton.StopHost();
            NetworkManager.singleton.GetComponent<RoomListFindout>().StopDiscovery();
            Debug.Log("Stop host");
        }
        else if (NetworkClient.isConnected)
        {
            NetworkManager.singleton.StopClient();
            Debug.Log("Stop Client");
        }
        else if (NetworkServer.active)
        {
            NetworkManager.singleton.StopServer();
            NetworkManager.singleton.GetComponent<RoomListFindout>().StopDiscovery();
            Debug.Log("Stop Server");
        }
    }

    public void OnStartClicked()
    {
        var manager = NetworkManager.singleton as OnlineManager;
        if (manager.allPlayersReady)
        {
            // If everyone is ready but there are fewer than 2 slots, as with a host alone, a
            // message is shown and the game is not started.
            if(manager.roomSlots.Count < 2)
            {
                MessageShow.Instance.Messaage("你不可以自己跟自己打！");
                return;
            }
            manager.ChangeToGame();
        }
        else
        {
            MessageShow.Instance.Messaage("还有人没有准备！");
        }
    }
}
