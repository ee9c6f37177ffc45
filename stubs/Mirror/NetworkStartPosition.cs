// Stand-in for Mirror's NetworkStartPosition: registers its transform with NetworkManager.GetStartPosition.
using UnityEngine;

namespace Mirror;

[DisallowMultipleComponent]
public class NetworkStartPosition : MonoBehaviour
{
    public void Awake() { NetworkManager.RegisterStartPosition(transform); }
    public void OnDestroy() { NetworkManager.UnRegisterStartPosition(transform); }
}
