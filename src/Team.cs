/*
 * Declares an empty Team class with only a parameterless constructor.
 */
using Mirror;
using UnityEngine;

public class Team
{
    public Team()
    {
    }
}
