/*
 * Battle level that holds one extra ship reference and keeps the base success handling.
 */
using UnityEngine;

public class BattleLevel3 : BattleLevel
{
    public Ship Brother;
    // Use this for initialization
    void Awake()
    {

    }

    public override void OnSucceed()
    {
        base.OnSucceed();
   

    }
}
