using UnityEngine;

/// <summary>
/// Initializes GoKitLite in Awake so tweens started in other Start methods have it ready.
/// </summary>
public class GoKitInit : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		GoKitLite.init();
	}
}
