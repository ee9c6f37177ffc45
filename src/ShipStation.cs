/*
 * Ship subclass that holds a maintenance rate and base structure points.
 */
using UnityEngine;
using Mirror;

public class ShipStation : Ship
{
    public float m_MaintineSpeed = 50; //维护维护量，保证空间站的结构
    public float m_PerfabStructPoint = 1500; //基础结构值

    void MirrorProcessed()
    {

    }
}
