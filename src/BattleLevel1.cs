using UnityEngine;

/// <summary>
/// Adds no behaviour; completion and unlock come from BattleLevel and Level.
/// </summary>
public class BattleLevel1 : BattleLevel
{

	// Use this for initialization
	void Awake ()
	{
	 
	}
	 
}
