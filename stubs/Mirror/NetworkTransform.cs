// Stand-in for Mirror's NetworkTransform: objects are shared inside this process, so it only keeps its settings.
namespace Mirror;

public class NetworkTransform : NetworkBehaviour
{
    public bool clientAuthority;
}
