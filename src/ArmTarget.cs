using UnityEngine;

/// <summary>
/// A candidate target (a ship or a fly item) with its measured distance.
/// </summary>
public class ArmTarget
{
    public enum TargetType
    {
        SHIP,
        FLYITEM
    }

    public GameObject Target;
    public float Distance;
    public TargetType Type = TargetType.SHIP;

    public ArmTarget(GameObject target, float distance)
    {
        Target = target;
        Distance = distance;
    }
}
