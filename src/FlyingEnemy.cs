/*
 * A flying enemy that stays still until the local player enters its start trigger, then moves
 * sideways at moveSpeed. Hits are sorted by layer: an active shuriken, a sliding ninja or a dive
 * attack kills it, a falling jump bounces the ninja off, and any other ninja contact damages the
 * ninja. A kill counts a soldier, spawns the break and gold effects, plays the death sound and
 * despawns the enemy. Speed and start trigger width are saved to and loaded from BSON.
 */
using System.Collections.Generic;
using UnityEngine;
using Kernys.Bson;

public class FlyingEnemy : LevelItem {

    public GRSpriteAnimator m_animator;
    public GameObject breakEffect;
    public GameObject goldEffect;
    /// <summary>
    /// StartMovement uses this value directly as the x velocity, so the negative default sends the
    /// enemy left.
    /// </summary>
    public float moveSpeed = -0.25f;
    Rigidbody2D m_rigidBody2d;
    SpriteRenderer m_spriteRenderer;
    public BoxCollider2D startTrigger;

    void Awake() {
        m_rigidBody2d = GetComponent<Rigidbody2D>();
        m_spriteRenderer = GetComponent<SpriteRenderer>();
    }

    void Start () {
        m_animator.PlayAnim("enemy_tengu", false);
    }
	
    void OnTriggerEnter2D(Collider2D other) {
        if(other.gameObject.layer == (int)GameLayers.playerAttack) {

            //Hit the enemy with the shuriken attack layer
            Shuriken projectile = other.gameObject.GetComponent<Shuriken>();

            if(projectile && projectile.weaponActive) {

                projectile.HitEnemy();

                PlayBreakEffect();
            }
        }
        else if(other.gameObject.layer == (int)GameLayers.ninjaAttack) {

            //Hit the enemy with the damage box layer
            NinjaDamageBox damageBox = other.gameObject.GetComponent<NinjaDamageBox>();

            // Order matters here: sliding and diving are checked before the bounce, so only an
            // ordinary falling jump bounces without a kill.
            if(damageBox != null) {
                if(damageBox.ninja.IsSliding()) {
                    PlayBreakEffect();
                }
                else if(damageBox.ninja.IsDiveAttack()) {
                    PlayBreakEffect();
                    damageBox.ninja.KillJump();
                }
                else if(damageBox.ninja.IsJumping() && damageBox.ninja.DownwardVelocity()) {
                    SoundEffects.PlaySoundFX(SoundEffects.soundList.enemyBounceOff);
                    damageBox.ninja.KillJump();
                }
                else {
                    damageBox.ninja.Damage();
                }
            }
        }
        else if(other.gameObject.layer == (int)GameLayers.localPlayer) {
            StartMovement();
        }
    }

    void PlayBreakEffect() {
        LevelManager.SoldiersKilled++;
        PlayBreakEffect(breakEffect);
        PlayBreakEffect(goldEffect);

        SoundEffects.PlayFlyingGoombaDeath();

        LevelItem.Despawn(this);
    }

    void StartMovement() {
        m_rigidBody2d.velocity = new Vector2(moveSpeed, 0f);
    }

    public override void OnSpawn(List<LevelItem> items) {
        // Stops the enemy, so after a respawn it waits for the player again.
        m_rigidBody2d.velocity = Vector2.zero;
    }

    public override GameObject Save(BSONObject obj) {
        base.Save(obj);

        obj["speed"] = moveSpeed;
        obj["trigw"] = startTrigger.size.x;

        return this.gameObject;
    }

    public override void Load(BSONValue obj, Vector2 offset) {
        base.Load(obj, offset);

        moveSpeed = (float) obj["speed"].doubleValue;
        Vector2 trigSize = startTrigger.size;
        // Only the trigger's width is stored; its height keeps the prefab value.
        trigSize.x = (float) obj["trigw"].doubleValue;
        startTrigger.size = trigSize;
    }
}
