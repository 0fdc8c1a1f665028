/*
 * Base for level items that shatter when hit: collision and trigger callbacks check the other
 * object's layer against the two enable flags, and any hit that qualifies goes through
 * PlayBreakEffect. That method plays the optional sound, spawns the optional break and explosion
 * effects from the pool, shakes the camera if asked and despawns the item. Subclasses may assign
 * the protected breakSound.
 */
using UnityEngine;
using Kernys.Bson;

public class BreakableObject : LevelItem {

	public GameObject breakEffect;
	public GameObject explosionEffect;
    public bool canBreakWithNinjaAttack = true;
    public bool canBreakWithProjectile = true;
	protected AudioClip breakSound;
    public bool playCameraShake = false;

	void OnCollisionStay2D(Collision2D coll) {
		//Make sure the collision is with the ninjas weapon. Then play the effect.
		if(canBreakWithProjectile && coll.gameObject.layer == (int)GameLayers.playerAttack) {
			PlayBreakEffect();
		}
	}

    void OnTriggerEnter2D(Collider2D other) {
		if(canBreakWithProjectile) {
			//Check if the object hit has the weapon layer.
			if(other.gameObject.layer == (int)GameLayers.playerAttack) {
				PlayBreakEffect();
			}
		}
		else if(canBreakWithNinjaAttack) {
			if(other.gameObject.layer == (int)GameLayers.ninjaAttack) {
				NinjaDamageBox damageBox = other.gameObject.GetComponent<NinjaDamageBox>();
				if(damageBox != null && damageBox.ninja.IsSliding()) {
					damageBox.ninja.SetMinSpeed();
					PlayBreakEffect();
				}
			}
		}
    }

	void OnTriggerStay2D(Collider2D other) {
		if(canBreakWithNinjaAttack) {
			if(other.gameObject.layer == (int)GameLayers.ninjaAttack) {
				NinjaDamageBox damageBox = other.gameObject.GetComponent<NinjaDamageBox>();
				if(damageBox != null && damageBox.ninja.IsSliding()) {
					damageBox.ninja.SetMinSpeed();
					PlayBreakEffect();
				}
			}
		}
	}

    protected void PlayBreakEffect() {
		if(breakSound != null) {
			SoundEffects.PlaySoundFX(breakSound);
		}

		if(breakEffect != null) {
	    	GameObject effectObject = TrashMan.spawn(breakEffect, transform.position, new Quaternion());
			BreakEffect effect = effectObject.GetComponent<BreakEffect>();

			if(effect != null) {
				effect.PlayBreakEffect();
			}
		}

		if(explosionEffect != null) {
			GameObject explosionObject = TrashMan.spawn(explosionEffect, transform.position, new Quaternion());
			ExplosionEffect effect = explosionObject.GetComponent<ExplosionEffect>();
			
			if(effect != null) {
				effect.PlayEffect();
			}
		}

        // In tutorial mode a break clears TutorialManager.slideRepeat.
        if (LevelManager.tutorialMode) {
            TutorialManager.slideRepeat = false;
        }
		if(this.playCameraShake) {
			CameraShake.Shake(new Vector2(.03f,.03f),.3f,false);
		}
        // Despawn comes last, so the effects above are placed using this transform before the item
        // is returned.
        LevelItem.Despawn(this);
    }
}
