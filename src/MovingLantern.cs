/*
 * Propeller lantern that starts moving when the ninja touches it and breaks when an active
 * Shuriken hits it. Breaking spawns an explosion and one break effect, then despawns the lantern
 * through LevelItem.Despawn, which also stops its tween.
 */
using UnityEngine;

public class MovingLantern : MovingObject {
	public GRSpriteAnimator m_animator;
	public GRSpriteAnimator m_flickerAnimator;
	public Rigidbody2D rigidbody2d;
	public GameObject breakEffect;
    public GameObject magnetPickupEffect;
    public GameObject seekerPickupEffect;
	public bool playCameraShake;
    public GameObject explosion;
    public string animName = "lantern_propeller";

	// Use this for initialization
	void Start () {
		m_animator.PlayAnim(animName);
		m_flickerAnimator.PlayAnim("lantern_prop_flicker");
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.layer == (int) GameLayer.Sword)
		{
			var s = other.gameObject.GetComponent<Shuriken>();
			if (s && s.weaponActive)
			{
				// The shuriken itself gets HitObject before the lantern breaks.
				other.gameObject.SendMessage ("HitObject");
				PlayBreakEffect();
                SoundEffects.PlayLanternPop();
			}
		}

		if (other.gameObject.layer == (int)GameLayer.NinjaLayer && !tweenID.active) {
			StartMovement();
		}
	}

	protected void PlayBreakEffect() {
        if (LevelManager.tutorialMode)
        {
            TutorialManager.shurikenRepeat = false;
        }

        GameObject explosionObj = TrashMan.spawn(explosion, transform.position, new Quaternion ());
        AnimatedParticle ap = explosionObj.GetComponent<AnimatedParticle>();
        if (ap) {
            ap.PlayEffect();
        }

        // The magnet pickup is asked first, and the seeker is asked only when that returns false
        // and a seeker prefab is set, so at most one pickup effect replaces the plain break
        // effect.
        GameObject newBreakEffect = breakEffect;
        if (LevelManager.PlaceMagnetPickup())
        {
            newBreakEffect = magnetPickupEffect;
        }
        else if (seekerPickupEffect != null && LevelManager.PlaceSeekerPickup()) {
            newBreakEffect = seekerPickupEffect;
        }

        GameObject breakEffectObj = TrashMan.spawn(newBreakEffect, transform.position, new Quaternion());

        BreakEffect breakEffectComponent = breakEffectObj.GetComponent<BreakEffect>();
        if (breakEffectComponent != null)
        {
            breakEffectComponent.PlayBreakEffect();
        }

        if(playCameraShake){
            // A shake of 0.03 units on each axis for 0.3 seconds.
            CameraShake.Shake(new Vector2(0.03f, 0.03f), 0.3f, false);
        }

		LevelItem.Despawn(this);
	}
}
