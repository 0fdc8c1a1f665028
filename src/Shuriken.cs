/*
 * Drives a thrown star projectile that flies right, can home on nearby targets, and falls away
 * after hitting a wall. Awake loads every animation from ShurikenManager's list into the animator.
 * Fire then resets state, sets a horizontal velocity and, when homing, picks a first target. While
 * homing and active, FixedUpdate re-aims at the nearest target on each physics step and Update
 * spawns a trail sprite every frame. Stars that are not homing react to wall-layer triggers
 * instead. Hit methods spawn a pooled impact effect; HitEnemy and HitObject also return the star
 * to the TrashMan pool.
 */
using UnityEngine;

public class Shuriken : MonoBehaviour
{
	public GRSpriteAnimator m_animator;

	public Rigidbody2D rigidbody2d;
	
	public float speed = 2f;
	
	[HideInInspector]
	    public bool weaponActive = true;
	[SerializeField]
	    private LayerMask m_WallCollision;
	public LayerMask heatSeekingStuff;
	public LayerMask heatSeeking2Stuff;
	private GameObject m_heatTarget;
	private bool isHeatSeeking;
	/// <summary>
	/// Radius of the overlap circle used when searching for homing targets.
	/// </summary>
	private float heatSeekingMaxDist = 4f;

	public GameObject heatSeekingParticle;
	private void Awake ()
	{
		for (int i = 0; i < ShurikenManager.shurikenList.shurikens.Count; i ++)
		{
			m_animator.AddAnimation(ShurikenManager.shurikenList.shurikens[i].shurikenAnimation);
		}

	}
	public void Fire(bool heatSeeking)
	{

	
		isHeatSeeking = heatSeeking;
		
		weaponActive = true;
		// Gravity is switched off so the star flies straight; HitWall switches it back on.
		rigidbody2d.gravityScale = 0f;
				rigidbody2d.velocity = new Vector2 (speed, 0f);
		m_animator.PlayAnim (ShurikenManager.GetShuriken ().shurikenAnimation.name, false);
		if (isHeatSeeking)
		{
			m_heatTarget = FindClosestTarget();
		} else {
			m_heatTarget = null;
		}
	}
	
	void OnTriggerEnter2D(Collider2D other) {
		if (!isHeatSeeking) {
			// Checks the collider's layer bit in the wall mask; for example, layer 8 tests bit
			// value 256.
			if ((m_WallCollision.value & (1 << other.gameObject.layer)) != 0)
			{
				HitWall();
			}	
		}
	}

	public void HitEnemy ()
	{
		SimpleParticleAnim starPop = TrashMan.spawn("Shuriken_Meets_Rock", transform.position, new Quaternion()).GetComponent<SimpleParticleAnim>();
		starPop.PlayEffect();
		TrashMan.despawn(gameObject);
	}
	public void HitObject ()
	{
		SimpleParticleAnim starPop = TrashMan.spawn("Shuriken_Meets_Rock", transform.position, new Quaternion()).GetComponent<SimpleParticleAnim>();
		starPop.PlayEffect();
		TrashMan.despawn(gameObject);
	}
	public void HitWall ()
	{
		if (weaponActive)
		{
			SimpleParticleAnim starPop = TrashMan.spawn("Shuriken_Meets_Rock", transform.position, new Quaternion()).GetComponent<SimpleParticleAnim>();
			starPop.PlayEffect();
			SoundEffects.PlaySoundFX (SoundEffects.soundList.starHitsWall);
			// Clearing this makes later wall hits do nothing and stops homing and trail spawning.
			weaponActive = false;
			m_animator.PlayAnim (null, false);

			// Drops the star: gravity is restored, velocity is cleared, then a backward and upward
			// push makes it tumble off the wall.
			rigidbody2d.gravityScale = 1f;
			rigidbody2d.velocity = new Vector2(0, 0);
			rigidbody2d.AddForce(new Vector2(-speed * Random.Range(1f, 3f), Random.Range(80f, 140f)));
		}
	}
	
	void Update()
	{
		if (isHeatSeeking) {
			if (weaponActive)
			{
			// One trail sprite is spawned per frame while homing, and each sprite fades and
			// despawns itself.
			ShurikenTrail shurikenTail = TrashMan.spawn(heatSeekingParticle, transform.position, new Quaternion()).GetComponent<ShurikenTrail>();
			shurikenTail.StartTrail(ShurikenManager.GetShuriken().shurikenTail);
			}
			
		}
	}
	void FixedUpdate() {
		if (isHeatSeeking) {
			if (weaponActive) {
				m_heatTarget = FindClosestTarget ();
				if (m_heatTarget != null) {
					var toTarget = m_heatTarget.transform.position-transform.position;
					// Only the direction changes, so speed stays constant; with no target, the
					// previous velocity is kept.
					rigidbody2d.velocity = speed * toTarget.normalized;
				}
			}
		}
	}

	GameObject FindClosestTarget() {
		return FindClosestTargetWithLayer (heatSeekingStuff);
	}
	
	GameObject FindClosestTargetWithLayer(LayerMask layermask) {
		// The fixed 16-slot buffer limits the search to 16 colliders, and any unused slots stay
		// null.
		Collider2D[] cols = new Collider2D[16];
		Vector3 position = transform.position;
		Physics2D.OverlapCircleNonAlloc (position, heatSeekingMaxDist, cols, layermask.value);
		float minDist = Mathf.Infinity;
		GameObject closest = null;
		for (var i = 0; i < cols.Length; ++i) {
			if (cols [i] != null) {
				var contactPoint = cols[i].gameObject.transform.position;
				// Only targets level with or ahead of the star on x count, so it never turns back.
				if (contactPoint.x >= position.x) {
					// Squared 2D distance is enough for comparison, and z is ignored.
					var dist = ((Vector2)(position - contactPoint)).sqrMagnitude;
					if (dist < minDist) {
						closest = cols [i].gameObject;
						minDist = dist;
					}
				}
			}
		}
		return closest;
	}
}
