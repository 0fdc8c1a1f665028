/*
 * A walking enemy that waits until the local player enters its start trigger. After that, each
 * physics step pushes it left or right at speed, and it faces that way by a 180-degree y rotation.
 * A GoombaTurnTrigger flips moveDir through SwitchDirection. Hits are handled as on the flying
 * enemy, except that the break effect is pushed away from the hitter and the gold effect spawns at
 * its own marker. Speed, direction and start trigger width are saved to and loaded from BSON.
 */
using System.Collections.Generic;
using UnityEngine;
using Kernys.Bson;

public class GoombaEnemy : LevelItem {

	public GRSpriteAnimator m_animator;
	public GameObject breakEffect;
    public GameObject goldEffect;
    public Transform goldEffectLocation;
    
    public float speed;
	[SerializeField] LayerMask m_WhatIsGround;
	Rigidbody2D m_rigidBody2d;
	SpriteRenderer m_spriteRenderer;
	public EnemyMoveDirection moveDir;
    public BoxCollider2D startTrigger;
    bool canMove = false;

    /// <summary>
    /// Facing right is a 180-degree rotation about y; facing left is no rotation.
    /// </summary>
    Vector3 goRightVector = new Vector3(0, 180, 0);
    Vector3 goLeftVector = new Vector3(0, 0, 0);
    Transform thisTransform;

	void Awake() {
		m_rigidBody2d = GetComponent<Rigidbody2D>();
		m_spriteRenderer = GetComponent<SpriteRenderer>();
        thisTransform = transform;
	}

	void Start () {
		m_animator.PlayAnim("goomba_run", false);
	}

	void FixedUpdate() {
        SetRotation();
		bool goForward = false;

		// Horizontal speed is applied only when the enemy is not rising (y velocity at or below
		// zero); while y is positive the x velocity is left alone.
		if(m_rigidBody2d.velocity.y <= 0) {
			goForward = true;
		}

        // A None direction leaves the x velocity as it is, and the existing y velocity is kept in
        // every case.
        if(canMove && goForward && moveDir != EnemyMoveDirection.None) {

            Vector2 newVelocity = m_rigidBody2d.velocity;

            if(moveDir == EnemyMoveDirection.Left) {
                newVelocity.x = -speed;
            }
            else {
                newVelocity.x = speed;
            }

            m_rigidBody2d.velocity = newVelocity;
		}
	}

	/// <summary>
	/// None stays None, so an enemy with no direction never gets pushed.
	/// </summary>
	public void SwitchDirection() {
		if(moveDir == EnemyMoveDirection.Left) {
			moveDir = EnemyMoveDirection.Right;
		}
		else if(moveDir == EnemyMoveDirection.Right) {
			moveDir = EnemyMoveDirection.Left;
		}
	}

    void SetRotation() {
        if (moveDir == EnemyMoveDirection.Right) {
            // Angles are written only when they differ, so an unchanged facing causes no transform
            // write each step.
            if (thisTransform.localEulerAngles.y != goRightVector.y) {
                thisTransform.localEulerAngles = goRightVector;
            }
        }
        if (moveDir == EnemyMoveDirection.Left) {
            if (thisTransform.localEulerAngles.y != goLeftVector.y) {
                thisTransform.localEulerAngles = goLeftVector;
            }
        }
    }
	
	void OnTriggerEnter2D(Collider2D other) {
		if(other.gameObject.layer == (int)GameLayers.playerAttack) {

			//Hit the enemy with the shuriken attack layer
			Shuriken projectile = other.gameObject.GetComponent<Shuriken>();

			if(projectile && projectile.weaponActive) {

				projectile.HitEnemy();

				PlayBreakEffect(other.transform.position);
			}
		}
		else if(other.gameObject.layer == (int)GameLayers.ninjaAttack) {
			
			//Hit the enemy with the damage box layer
			NinjaDamageBox damageBox = other.gameObject.GetComponent<NinjaDamageBox>();
            if(damageBox != null) {
                if(damageBox.ninja.IsSliding()) {
                    PlayBreakEffect(other.transform.position);
                }
                else if(damageBox.ninja.IsDiveAttack()) {
                    PlayBreakEffect(other.transform.position);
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

    void PlayBreakEffect(Vector2 otherPos) {
        LevelManager.SoldiersKilled++;
        // This is the unit direction from the hitter to this enemy. For example, a hitter at (0,0)
        // and the enemy at (3,4) give (0.6,0.8), which is scaled to (30,40) for the break effect.
        Vector2 awayFromOther = ((Vector2)thisTransform.position - otherPos).normalized;
		GameObject effectObject = TrashMan.spawn(breakEffect, thisTransform.position, new Quaternion());
		BreakEffect effect = effectObject.GetComponent<BreakEffect>();
        if (effect != null) {
            effect.PlayBreakEffect(awayFromOther * 50f);
        }

        GameObject goldObject = TrashMan.spawn(goldEffect, goldEffectLocation.position, new Quaternion());
        BreakEffect goldBreakEffect = goldObject.GetComponent<BreakEffect>();
        if (goldBreakEffect != null) {
            goldBreakEffect.PlayBreakEffect();
        }

        SoundEffects.PlayGoombaDeath();

		LevelItem.Despawn(this);
	}

    void StartMovement() {
        canMove = true;
    }

    public override void OnSpawn(List<LevelItem> items) {
        // Re-arms the wait for the player on each respawn.
        canMove = false;
    }

    public override GameObject Save(BSONObject obj) {
        base.Save(obj);

        obj["speed"] = speed;
        obj["dir"] = (int)moveDir;
        obj["trigw"] = startTrigger.size.x;

        return this.gameObject;
    }

    public override void Load(BSONValue obj, Vector2 offset) {
        base.Load(obj, offset);

        speed = (float) obj["speed"].doubleValue;
        moveDir = (EnemyMoveDirection) obj["dir"].int32Value;
        Vector2 trigSize = startTrigger.size;
        trigSize.x = (float) obj["trigw"].doubleValue;
        startTrigger.size = trigSize;
        // Called right after loading, so the facing matches the loaded direction before the first
        // physics step.
        SetRotation();
    }
}
