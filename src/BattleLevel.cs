/*
 * On success, raises the player's saved battle progress to one past this level's number; it never
 * lowers it.
 */
using UnityEngine;

public class BattleLevel : Level
{
	public int Level;
	// Use this for initialization
	void Awake ()
	{

	}
	
	public override void OnSucceed ()
	{
		base.OnSucceed ();
		if (Player.Instance.m_BattleLevel < Level + 1) {
			Player.Instance.m_BattleLevel = Level + 1;
			Player.Instance.save ();
		}
	}
	

}
