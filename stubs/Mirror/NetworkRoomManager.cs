// Stand-in for Mirror's NetworkRoomManager: the room's slots and ready states, and each room player's game player on entering the gameplay scene. The game starts when the host says so (no automatic start when all are ready).
using System.Collections.Generic;
using UnityEngine;

namespace Mirror;

public class NetworkRoomManager : NetworkManager
{
    public int minPlayers = 1;
    public NetworkRoomPlayer roomPlayerPrefab;
    public string RoomScene;
    public string GameplayScene;
    public List<NetworkRoomPlayer> roomSlots = new List<NetworkRoomPlayer>();

    public bool allPlayersReady { get; set; }

    public void ReadyStatusChanged()
    {
        allPlayersReady = NetworkServer.active && IsSceneActive(RoomScene) && roomSlots.Count >= minPlayers && roomSlots.TrueForAll(p => p != null && p.readyToBegin);
    }

    public void RecalculateRoomPlayerIndices()
    {
        for (int i = 0; i < roomSlots.Count; i++) roomSlots[i].Networkindex = i;
    }

    // back in the room, each connection's player is its room player again, not ready
    public override void ServerChangeScene(string newSceneName)
    {
        if (newSceneName == RoomScene)
        {
            foreach (NetworkRoomPlayer roomPlayer in roomSlots)
            {
                if (roomPlayer == null || !NetworkServer.active || roomPlayer.connectionToClient == null) continue;
                roomPlayer.NetworkreadyToBegin = false;
                NetworkServer.ReplacePlayerForConnection(roomPlayer.connectionToClient, roomPlayer.gameObject);
            }
            allPlayersReady = false;
        }
        base.ServerChangeScene(newSceneName);
    }

    // a client that has loaded the gameplay scene gets its game player
    public override void OnServerReady(NetworkConnection conn)
    {
        base.OnServerReady(conn);
        if (conn.identity == null || conn.identity.GetComponent<NetworkRoomPlayer>() == null || IsSceneActive(RoomScene)) return;
        GameObject gamePlayer = OnRoomServerCreateGamePlayer(conn, conn.identity.gameObject);
        if (gamePlayer != null) NetworkServer.ReplacePlayerForConnection(conn, gamePlayer, true);
    }

    public override void OnServerAddPlayer(NetworkConnection conn)
    {
        if (!IsSceneActive(RoomScene)) base.OnServerAddPlayer(conn);
        else if (roomSlots.Count < maxConnections)
        {
            allPlayersReady = false;
            NetworkServer.AddPlayerForConnection(conn, Instantiate(roomPlayerPrefab.gameObject));
        }
    }

    public override void OnServerDisconnect(NetworkConnection conn)
    {
        foreach (NetworkIdentity owned in conn.clientOwnedObjects)
            if (owned != null) roomSlots.Remove(owned.GetComponent<NetworkRoomPlayer>());
        allPlayersReady = false;
        foreach (NetworkRoomPlayer player in roomSlots)
            if (player != null) player.NetworkreadyToBegin = false;
        if (IsSceneActive(RoomScene)) RecalculateRoomPlayerIndices();
        base.OnServerDisconnect(conn);
    }

    public virtual GameObject OnRoomServerCreateGamePlayer(NetworkConnection conn, GameObject roomPlayer) { return null; }
}
