using System.Collections;
using System.Collections.Generic;
using Kernys.Bson;
using UnityEngine;

/// <summary>
/// Ground cannon facing the oncoming ninja. Once the ninja enters its trigger it fires a straight
/// CannonBall every fireDelay seconds, holding fire while its CannonPauseFireTrigger has set
/// pauseFiring (the ninja is too close).
/// </summary>
public class Cannon : LevelItem
{
	public GRSpriteAnimator m_cannonAnimator;
	public GRSpriteAnimator m_fireAnimator;
	public Transform m_cannonFirePosition;
	public float fireDelay = 2.0f;

	[HideInInspector]
	public bool pauseFiring;

	private Coroutine m_fireCoroutine;

	public void FireCannon()
	{
		if (m_fireCoroutine == null)
		{
			m_fireCoroutine = StartCoroutine(DoFireCannon());
		}
	}

	private IEnumerator DoFireCannon()
	{
		while (true)
		{
			// Delay between cannon fires.
			yield return new WaitForSeconds(fireDelay);

			if (pauseFiring)
			{
				continue;
			}

			m_fireAnimator.gameObject.SetActive(true);
			m_cannonAnimator.PlayAnim("cannon_ground", true);
			m_fireAnimator.PlayAnim("cannon_fire", true);

			SoundEffects.PlaySoundFX(SoundEffects.soundList.cannonFire);

			GameObject ballObject = TrashMan.spawn("CannonBall", m_cannonFirePosition.position, new Quaternion());
			CannonBall ball = ballObject.GetComponent<CannonBall>();

			if (ball)
			{
				ball.FireCannonBall(false);
			}
		}
	}

	public override void OnSpawn(List<LevelItem> items)
	{
		base.OnSpawn(items);

		pauseFiring = false;
		m_fireAnimator.gameObject.SetActive(false);
	}

	public override void OnDespawn()
	{
		base.OnDespawn();

		if (m_fireCoroutine != null)
		{
			StopCoroutine(m_fireCoroutine);
		}
		m_fireCoroutine = null;
	}

	public override GameObject Save(BSONObject obj)
	{
		base.Save(obj);

		obj["fireDelay"] = fireDelay;

		return gameObject;
	}

	public override void Load(BSONValue obj, Vector2 offset)
	{
		base.Load(obj, offset);

		fireDelay = (float)obj["fireDelay"].doubleValue;
	}

	public void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.layer == (int)GameLayers.localPlayer)
		{
			FireCannon();
		}
	}
}
