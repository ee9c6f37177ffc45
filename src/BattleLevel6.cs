using UnityEngine;

/// <summary>
/// Adds no behaviour; completion and unlock come from BattleLevel and Level.
/// </summary>
public class BattleLevel6 : BattleLevel
{

	// Use this for initialization
	void Awake ()
	{
	 
	}

	public override void OnSucceed ()
	{
		base.OnSucceed ();
	}
}
