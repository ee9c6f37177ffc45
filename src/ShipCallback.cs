/*
 * A Unity event whose listeners receive a Ship when it is invoked.
 */
using UnityEngine.Events;

public class ShipCallback : UnityEvent<Ship>
{
}
