/*
 * A test enemy that only a sliding ninja can kill. A shuriken hit sends HitWall to the projectile,
 * any other ninja contact damages the ninja, and a kill spawns the break effect from the pool and
 * despawns the enemy.
 */
using UnityEngine;
using Kernys.Bson;

public class TestEnemy : LevelItem {

    public GRSpriteAnimator m_animator;
    public GameObject breakEffect;

    void Start () {
        m_animator.PlayAnim("test_enemy", false);
    }
	
    void OnTriggerEnter2D(Collider2D other) {
        if(other.gameObject.layer == (int)GameLayers.playerAttack) {

            //Hit the enemy with the shuriken attack layer
            other.gameObject.SendMessage("HitWall");
        }
        else if(other.gameObject.layer == (int)GameLayers.ninjaAttack) {

            //Hit the enemy with the damage box layer
            NinjaDamageBox damageBox = other.gameObject.GetComponent<NinjaDamageBox>();

            if(damageBox != null) {
                // Unlike the other enemies, dive attacks and falling jumps get no special case
                // here and damage the ninja.
                if(damageBox.ninja.IsSliding()) {
                    PlayBreakEffect();
                }
                else {
                    damageBox.ninja.Damage();
                }
            }
        }
    }

    void PlayBreakEffect() {
        GameObject effectObject = TrashMan.spawn(breakEffect, transform.position, new Quaternion());

        BreakEffect effect = effectObject.GetComponent<BreakEffect>();

        if(effect != null) {
            effect.PlayBreakEffect();
        }

        LevelItem.Despawn(this);
    }
}
