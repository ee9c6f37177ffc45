/*
 * A ShipStation subtype that adds nothing to its base class.
 */
using UnityEngine;

public class MiddleOutpost : ShipStation
{
}
