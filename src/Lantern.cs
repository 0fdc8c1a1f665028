using UnityEngine;
using Kernys.Bson;

public class Lantern : BreakableObject {

	public GRSpriteAnimator m_animator;
	public string animName = "lantern_flicker";
	public Rigidbody2D rigidbody2d;

	/// <summary>
	/// breakSound is set here because the base class leaves it null, and PlayBreakEffect skips a
	/// null clip.
	/// </summary>
	void Start () {
		breakSound = SoundEffects.soundList.stoneLanternBreak;
		m_animator.PlayAnim(animName, false);
	}

	/// <summary>
	/// Projectiles are told they hit an object before the lantern breaks.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other) {
		//Make sure the collision is with the ninjas weapon. Then play the effect.
		if(canBreakWithProjectile && other.gameObject.layer == (int)GameLayers.playerAttack) {
			other.gameObject.SendMessage("HitObject");

			PlayBreakEffect();
		}
	}
}
