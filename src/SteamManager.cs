/*
 * Component whose static Initialized flag always reports false, limited to one per GameObject.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class SteamManager : MonoBehaviour {
	public static bool Initialized {
		get {
			return false;
		}
	}
}
