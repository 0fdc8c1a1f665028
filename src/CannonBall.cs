using System.Collections;
using UnityEngine;

/// <summary>
/// Pooled cannon ball: flies left towards the ninja, hurts it on contact and returns to the pool on
/// the hit or after lifeTime seconds.
/// </summary>
public class CannonBall : MonoBehaviour
{
	public float speed = 4f;
	public float lifeTime = 4f;

	private Rigidbody2D m_rigidbody2d;

	void Awake()
	{
		m_rigidbody2d = GetComponent<Rigidbody2D>();
	}

	/// <summary>
	/// With useGravity (fired from a flying cannon) the ball drops in an arc onto the ninja's path;
	/// without it (a ground cannon) it flies straight.
	/// </summary>
	public void FireCannonBall(bool useGravity)
	{
		m_rigidbody2d.gravityScale = useGravity ? 1f : 0f;
		m_rigidbody2d.velocity = new Vector2(-speed, 0f);

		StartCoroutine(DespawnAfterTime());
	}

	private IEnumerator DespawnAfterTime()
	{
		yield return new WaitForSeconds(lifeTime);

		TrashMan.despawn(gameObject);
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.layer == (int)GameLayers.localPlayer)
		{
			Ninja ninja = other.GetComponent<Ninja>();

			if (ninja != null)
			{
				ninja.Damage();
				TrashMan.despawn(gameObject);
			}
		}
	}
}
