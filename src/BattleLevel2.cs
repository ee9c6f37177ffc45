/*
 * Escort battle: after the base checks, the level is lost when the escorted ship or its target is
 * gone, and won once the two are closer than 7 units.
 */
using UnityEngine;

public class BattleLevel2 : BattleLevel
{
    public Ship ProtectShip;
    public GameObject ProtectTarget;
    // Use this for initialization
    void Awake()
    {

    }

    // Update is called once per frame
    protected override void CheckComplete()
    {
        base.CheckComplete();

        if (ProtectShip == null || ProtectTarget == null)
        {
            OnLose();
        }
        else if ((ProtectShip.transform.position - ProtectTarget.transform.position).magnitude < 7)
        {
            OnSucceed();
        }
    }

}
