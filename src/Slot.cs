using UnityEngine;

/// <summary>
/// A mounting point on a ship. The ship sets m_Ship in its Awake.
/// </summary>
public class Slot : MonoBehaviour
{
    public enum SlotSize
    {
        WEAPON_SIZE_SMALL,
        WEAPON_SIZE_MIDDLE,
        WEAPON_SIZE_BIG
    }

    public SlotSize Size = SlotSize.WEAPON_SIZE_SMALL;
    // The mounted weapon's or feature's object, a child of the slot.
    public GameObject EmiterObject;
    public Ship m_Ship;

    protected virtual void Update()
    {
    }
}
