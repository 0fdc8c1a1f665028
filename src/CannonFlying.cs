/*
 * A moving cannon that starts its movement and a repeating fire loop when the local player enters
 * its trigger. The loop waits fireDelay seconds, plays the cannon and muzzle animations and the
 * sound, spawns a pooled CannonBall at the fire point, and repeats until OnDespawn stops it.
 * fireDelay is the one extra field saved to and loaded from the level's BSON data.
 */
using System.Collections;
using Kernys.Bson;
using UnityEngine;
using System.Collections.Generic;

public class CannonFlying : MovingObject {

    public GRSpriteAnimator m_cannonAnimator;
    public GRSpriteAnimator m_fireAnimator;
    public Transform m_cannonFirePosition;
    /// <summary>
    /// This is non-null while the fire loop runs, and it stops repeated trigger entries from
    /// starting a second loop.
    /// </summary>
    Coroutine m_fireCoroutine;
    public float fireDelay = 3.0f;

    public void FireCannon() {
        if(m_fireCoroutine == null) {
            m_fireCoroutine = StartCoroutine(DoFireCannon());
        }
    }
		
    private IEnumerator DoFireCannon() {

        while(true) {
            //Delay between Cannon fires.
            yield return new WaitForSeconds(fireDelay);

            m_fireAnimator.gameObject.SetActive(true);

            m_cannonAnimator.PlayAnim("cannon_flying", false);

            //Play fire Anim
            m_fireAnimator.PlayAnim("cannon_fire", false);

            //Play sound
            SoundEffects.PlaySoundFX(SoundEffects.soundList.cannonFire);

            GameObject ballObject = TrashMan.spawn("CannonBall", m_cannonFirePosition.position, new Quaternion());

            CannonBall ball = ballObject.GetComponent<CannonBall>();

            if(ball) {
                ball.FireCannonBall(true);
            }

        }
    }

    public override void OnSpawn(List<LevelItem> items) {
        base.OnSpawn(items);

        // Hides the muzzle flash until the first shot turns it on.
        m_fireAnimator.gameObject.SetActive(false);
    }

    public override void OnDespawn() {
        base.OnDespawn();

        if(m_fireCoroutine != null) {
            StopCoroutine(m_fireCoroutine);
        }
        // Cleared so a respawned cannon can start firing again.
        m_fireCoroutine = null;

    }

    public override GameObject Save(BSONObject obj) {
        base.Save(obj);

        obj["fireDelay"] = fireDelay;

        return gameObject;
    }

    public override void Load(BSONValue obj, Vector2 offset) {

        base.Load(obj, offset);

        fireDelay = (float) obj["fireDelay"].doubleValue;
    }

    public void OnTriggerEnter2D(Collider2D other) {
        if(other.gameObject.layer == (int)GameLayers.localPlayer) {

            if(!tweenID.active) {
                StartMovement();
            }

            FireCannon();
        }
    }
}
