using System;
using Mirror;

/// <summary>
/// A room's answer to a DiscoveryRequest: its id, the address to join, its name, players and
/// whether a game is in play.
/// </summary>
public class DiscoveryResponse : NetworkMessage
{
    public int serverId;
    public string host;
    public string name;
    public int numPlayers;
    public int numPlayersMax;
    public bool isPlaying;
    public ulong steamId;
    public Uri uri;
}
