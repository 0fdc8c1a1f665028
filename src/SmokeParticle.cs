using UnityEngine;

/// <summary>
/// One puff of the ninja's running smoke. SmokeParticleManager resets it, advances it each frame
/// and returns it to the pool once it has faded out.
/// </summary>
public class SmokeParticle : MonoBehaviour
{
	public float lifeTime = 0.4f;
	public Vector2 minVelocity = new Vector2(-1.5f, 0.1f);
	public Vector2 maxVelocity = new Vector2(-0.5f, 0.5f);
	/// <summary>
	/// Size at the end of the puff's life, as a multiple of the prefab's scale.
	/// </summary>
	public float endScale = 2f;

	private SpriteRenderer m_spriteRenderer;
	private Vector3 m_startScale;
	private Vector2 m_velocity;
	private float m_time;

	void Awake()
	{
		m_spriteRenderer = GetComponent<SpriteRenderer>();
		m_startScale = transform.localScale;
	}

	public void reset()
	{
		m_time = 0f;
		m_velocity = new Vector2(Random.Range(minVelocity.x, maxVelocity.x), Random.Range(minVelocity.y, maxVelocity.y));
		transform.localScale = m_startScale;
		SetAlpha(1f);
	}

	/// <summary>
	/// Drifts, grows and fades the puff over its life.
	/// </summary>
	public void UpdateParticle()
	{
		m_time += Time.deltaTime;
		transform.position += (Vector3)(m_velocity * Time.deltaTime);

		float t = Mathf.Clamp01(m_time / lifeTime);
		transform.localScale = m_startScale * Mathf.Lerp(1f, endScale, t);
		SetAlpha(1f - t);
	}

	public bool isSmokeActive()
	{
		return m_time < lifeTime;
	}

	private void SetAlpha(float alpha)
	{
		Color color = m_spriteRenderer.color;
		color.a = alpha;
		m_spriteRenderer.color = color;
	}
}
