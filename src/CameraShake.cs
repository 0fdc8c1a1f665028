using UnityEngine;

/// <summary>
/// A short random jitter that CameraFollow adds to the camera position, on scaled time.
/// </summary>
public static class CameraShake
{
	private static Vector2 m_amount;
	private static float m_startTime;
	private static float m_duration;
	private static bool m_fade;

	/// <summary>
	/// Shakes up to amount on each axis for duration seconds; with fade the jitter shrinks to
	/// nothing over that time. A new shake replaces the running one.
	/// </summary>
	public static void Shake(Vector2 amount, float duration, bool fade)
	{
		m_amount = amount;
		m_startTime = Time.time;
		m_duration = duration;
		m_fade = fade;
	}

	public static Vector2 Offset()
	{
		float elapsed = Time.time - m_startTime;
		if (elapsed < 0 || elapsed >= m_duration)
		{
			return Vector2.zero;
		}

		float scale = m_fade ? 1 - elapsed / m_duration : 1;
		return new Vector2(Random.Range(-m_amount.x, m_amount.x) * scale, Random.Range(-m_amount.y, m_amount.y) * scale);
	}
}
