/*
 * Resets LevelManager.Shrines to zero when the ninja reaches here without having entered the
 * shrine.
 */
using UnityEngine;

public class ShrineMissedTrigger : MonoBehaviour {
    public Shrine shrine;

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.layer == (int) GameLayer.NinjaLayer && !shrine.entered) {
            LevelManager.Shrines = 0;
		}
	}
}
