/*
 * A Ship subtype that adds no members; Valhalla builds on it.
 */
using UnityEngine;

internal class MotherShip : Ship
{
}
