/*
 * Collectible scroll. When the ninja trigger enters, it plays a sound, adds one to
 * LevelManager.Scrolls and starts a coroutine that spawns five particles before returning the
 * scroll to the pool.
 */
using UnityEngine;
using System.Collections;

public class Scroll : LevelItem {
    public GameObject animatedParticle;

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.layer == (int) GameLayer.NinjaTrigger) {
            SoundEffects.PlaySoundFX(SoundEffects.soundList.scrollCollect);
            StartCoroutine(PlayPickupEffect());
            LevelManager.Scrolls++;
		}
	}

    IEnumerator PlayPickupEffect() {
        for (int i = 0; i < 5; i++) {
            Vector3 effectPos = transform.position;
            Vector2 randOffset = Random.insideUnitCircle * 0.1f;
            effectPos.x += randOffset.x;
            effectPos.y += randOffset.y;

            GameObject go = TrashMan.spawn(animatedParticle, effectPos, new Quaternion() );
			AnimatedParticle ap = go.GetComponent<AnimatedParticle>();
			if(ap){
				ap.PlayEffect();
			}
            // Yielding a plain value waits one frame, so the five particles appear over five
            // frames, each within 0.1 units of the centre.
            yield return 5;
        }

        // This goes straight to TrashMan, so LevelItem.OnDespawn does not run for scrolls.
        TrashMan.despawn(gameObject);
    }
}
