// Stand-in for Mirror's NetworkRoomPlayer: a player's slot in the room, with its index and ready state.
using UnityEngine;

namespace Mirror;

public class NetworkRoomPlayer : NetworkBehaviour
{
    [SyncVar]
    public bool readyToBegin;
    [SyncVar]
    public int index;

    public bool NetworkreadyToBegin
    {
        get { return readyToBegin; }
        set { SetSyncVar(value, ref readyToBegin, 1UL); }
    }

    public int Networkindex
    {
        get { return index; }
        set { SetSyncVar(value, ref index, 2UL); }
    }

    /// <summary>
    /// Mirror's Start also tells the room manager that a client entered the room, which calls its
    /// OnRoomClientEnter. This stub skips that.
    /// </summary>
    public virtual void Start()
    {
        NetworkRoomManager room = NetworkManager.singleton as NetworkRoomManager;
        if (room != null)
        {
            if (room.dontDestroyOnLoad)
            {
                DontDestroyOnLoad(gameObject);
            }
            room.roomSlots.Add(this);
            if (NetworkServer.active)
            {
                room.RecalculateRoomPlayerIndices();
            }
        }
    }

    public virtual void OnDisable()
    {
        NetworkRoomManager room = NetworkManager.singleton as NetworkRoomManager;
        if (room != null)
        {
            room.roomSlots.Remove(this);
        }
    }

    [Command]
    public void CmdChangeReadyState(bool readyState)
    {
        SendCommandInternal(nameof(CmdChangeReadyState), readyState);
    }

    protected void UserCode_CmdChangeReadyState(bool readyState)
    {
        NetworkreadyToBegin = readyState;
        NetworkRoomManager room = NetworkManager.singleton as NetworkRoomManager;
        if (room != null)
        {
            room.ReadyStatusChanged();
        }
    }
}
