using UnityEngine;

/// <summary>
/// One spark of the dive landing burst: flies out from the landing point under gravity while its
/// clip plays. MovingParticleManager resets it, advances it each frame and returns it to the pool
/// once its life is over.
/// </summary>
public class MovingAnimatedParticle : MonoBehaviour
{
	public string animName = "dive_particle";
	public float lifeTime = 0.5f;
	public float minSpeed = 1f;
	public float maxSpeed = 3f;
	public float gravity = 6f;

	private GRSpriteAnimator m_animator;
	private Vector2 m_velocity;
	private float m_time;

	void Awake()
	{
		m_animator = GetComponent<GRSpriteAnimator>();
	}

	/// <summary>
	/// Picks a new direction in the upper half circle and restarts the clip.
	/// </summary>
	public void reset()
	{
		m_time = 0f;
		float angle = Random.Range(0f, Mathf.PI);
		m_velocity = new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * Random.Range(minSpeed, maxSpeed);
		m_animator.PlayAnim(animName, true);
	}

	public void UpdateParticle()
	{
		m_time += Time.deltaTime;
		m_velocity.y -= gravity * Time.deltaTime;
		transform.position += (Vector3)(m_velocity * Time.deltaTime);
	}

	public bool isEffectsActive()
	{
		return m_time < lifeTime;
	}
}
