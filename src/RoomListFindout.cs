using System.Net;
using Mirror;
using Mirror.Discovery;
using UnityEngine;

/// <summary>
/// Room discovery on the network manager's object: the host advertises its room, the lobby finds
/// the rooms that answer and hears of each through OnServerFound.
/// </summary>
public class RoomListFindout : NetworkDiscoveryBase<DiscoveryRequest, DiscoveryResponse>
{
    public string roomName;
    public bool isPlaying;
    public DiscoveryResponseCallback OnServerFound = new DiscoveryResponseCallback();

    private int m_ServerId;

    public override void Start()
    {
        m_ServerId = Random.Range(1, int.MaxValue);
        base.Start();
    }

    protected override DiscoveryRequest GetRequest()
    {
        return new DiscoveryRequest();
    }

    protected override DiscoveryResponse ProcessRequest(DiscoveryRequest request, EndPoint endpoint)
    {
        NetworkManager manager = GetComponent<NetworkManager>();
        return new DiscoveryResponse
        {
            serverId = m_ServerId,
            host = manager.networkAddress,
            name = roomName,
            numPlayers = NetworkServer.connections.Count,
            numPlayersMax = manager.maxConnections,
            isPlaying = isPlaying,
            uri = Transport.activeTransport.ServerUri()
        };
    }

    protected override void ProcessResponse(DiscoveryResponse response, EndPoint endpoint)
    {
        // The room is joined at the address that the answer came from.
        response.host = (endpoint as DnsEndPoint).Host;
        OnServerFound.Invoke(response);
    }
}
