using System.Collections;
using UnityEngine;

/// <summary>
/// Pooled burst played where something broke. Its child pieces (Rigidbody2D) fly apart with a
/// random push plus the caller's, and go back to the pool with the effect after despawnTime.
/// Pieces the ninja can collect (GoldPickup) are spawned from their own pool instead, spawnCount
/// of spawnPiece, so a collected piece returns to that pool and later bursts stay whole.
/// </summary>
public class BreakEffect : MonoBehaviour
{
	public float despawnTime = 2f;
	public Vector2 minForce = new Vector2(-80f, 150f);
	public Vector2 maxForce = new Vector2(80f, 300f);

	public GameObject spawnPiece;
	public int spawnCount;

	private Rigidbody2D[] m_pieces;
	private Vector3[] m_piecesStartPos;

	void Awake()
	{
		m_pieces = GetComponentsInChildren<Rigidbody2D>(true);
		m_piecesStartPos = new Vector3[m_pieces.Length];
		for (int i = 0; i < m_pieces.Length; i++)
		{
			m_piecesStartPos[i] = m_pieces[i].transform.localPosition;
		}
	}

	public void PlayBreakEffect()
	{
		PlayBreakEffect(Vector2.zero);
	}

	public void PlayBreakEffect(Vector2 force)
	{
		for (int i = 0; i < m_pieces.Length; i++)
		{
			if (m_pieces[i].gameObject == gameObject)
			{
				continue;
			}

			m_pieces[i].gameObject.SetActive(true);
			m_pieces[i].transform.localPosition = m_piecesStartPos[i];
			Push(m_pieces[i], force);
		}

		for (int i = 0; i < spawnCount; i++)
		{
			GameObject piece = TrashMan.spawn(spawnPiece, transform.position, new Quaternion());
			Push(piece.GetComponent<Rigidbody2D>(), force);
		}

		StartCoroutine(DespawnAfterTime());
	}

	private void Push(Rigidbody2D piece, Vector2 force)
	{
		piece.velocity = Vector2.zero;
		piece.AddForce(new Vector2(Random.Range(minForce.x, maxForce.x), Random.Range(minForce.y, maxForce.y)) + force);
	}

	private IEnumerator DespawnAfterTime()
	{
		yield return new WaitForSeconds(despawnTime);

		TrashMan.despawn(gameObject);
	}
}
