/*
 * Turns its goomba when this trigger touches any layer in m_TurnObjects. It then ignores further
 * contacts for one second, so staying in contact does not flip the goomba back and forth every
 * frame.
 */
using UnityEngine;

public class GoombaTurnTrigger : MonoBehaviour {

	public GoombaEnemy goomba;
    float delayTime = 0;
    bool canSwitchDir = true;

	[SerializeField] LayerMask m_TurnObjects;

	void OnTriggerEnter2D(Collider2D other) {
		CheckCollision(other);
	}

	void OnTriggerStay2D(Collider2D other) {
		CheckCollision(other);
	}

    void CheckCollision(Collider2D other) {
		if((1 << other.gameObject.layer & m_TurnObjects.value) != 0 && canSwitchDir) {
			canSwitchDir = false;
            delayTime = 1f;
            goomba.SwitchDirection();
		}
    }

    void Update() {
        if (delayTime > 0) {
            delayTime -= Time.deltaTime;
            if (delayTime <= 0) {
                canSwitchDir = true;
            }
        }
    }
}
