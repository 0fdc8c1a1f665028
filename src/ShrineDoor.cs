/*
 * Counts a shrine once: the first ninja entry while it is not entered adds to LevelManager.Shrines
 * and marks it entered.
 */
using UnityEngine;

public class ShrineDoor : MonoBehaviour {
    public Shrine shrine;

    void OnTriggerEnter2D(Collider2D other)
    {
		if (other.gameObject.layer == (int) GameLayer.NinjaLayer && !shrine.entered) {
			LevelManager.Shrines ++;
			shrine.EnteredGate();
            SoundEffects.PlaySoundFX(SoundEffects.soundList.shrineEnter);
		}
    }
}
