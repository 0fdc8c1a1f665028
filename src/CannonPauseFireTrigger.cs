/*
 * Sets the linked cannon's pauseFiring flag while the local player is inside this trigger and
 * clears it when they leave.
 */
using UnityEngine;

public class CannonPauseFireTrigger : MonoBehaviour {

	public Cannon cannon;

	public void OnTriggerEnter2D(Collider2D other) {
		if(other.gameObject.layer == (int)GameLayers.localPlayer) {
			cannon.pauseFiring = true;
		}
	}

	public void OnTriggerExit2D(Collider2D other) {
		if(other.gameObject.layer == (int)GameLayers.localPlayer) {
			cannon.pauseFiring = false;
		}
	}
}
