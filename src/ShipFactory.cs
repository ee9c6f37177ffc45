using UnityEngine;

/// <summary>
/// Marks a fleet member that builds ships; Headquarters never sends it at a target.
/// </summary>
public class ShipFactory : MonoBehaviour
{
}
