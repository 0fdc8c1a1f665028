using UnityEngine;

/// <summary>
/// Keeps the camera on the target's x, plus offsetX, while following is on; y and z stay as placed.
/// The CameraShake offset is added on top.
/// </summary>
public class CameraFollow : MonoBehaviour
{
	public Transform target;
	public float offsetX;

	private static CameraFollow m_instance;
	private static bool m_active;

	private Vector3 m_basePosition;

	void Awake()
	{
		m_instance = this;
		m_basePosition = transform.position;
	}

	public static void SetCameraActive(bool active)
	{
		m_active = active;
	}

	/// <summary>
	/// Moves the camera to the target now instead of at the end of the frame; with ignoreActive it
	/// does so even while following is off.
	/// </summary>
	public static void ForceUpdate(bool ignoreActive)
	{
		if (m_active || ignoreActive)
		{
			m_instance.Follow();
		}
		m_instance.Apply();
	}

	void LateUpdate()
	{
		if (m_active)
		{
			Follow();
		}
		Apply();
	}

	private void Follow()
	{
		if (target != null)
		{
			m_basePosition.x = target.position.x + offsetX;
		}
	}

	private void Apply()
	{
		Vector2 shake = CameraShake.Offset();
		transform.position = m_basePosition + new Vector3(shake.x, shake.y, 0);
	}
}
