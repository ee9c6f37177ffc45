using Mirror;

/// <summary>
/// What the lobby asks every room in reach when it searches; it carries nothing.
/// </summary>
public class DiscoveryRequest : NetworkMessage
{
}
