/*
 * Turns a set of physics-driven bridge pieces into a breakable platform: Awake records each
 * piece's local pose, OnSpawn restores those poses and freezes the pieces as kinematic with the
 * solid collider on, and BreakBridge counts the crushed bridge, turns the collider off and
 * releases every piece with a random upward shove. A break happens when the local player's ninja
 * collides with the bridge during a dive attack.
 */
using System.Collections.Generic;
using UnityEngine;
using Kernys.Bson;

public class BreakableBridge : LevelItem {

	public Rigidbody2D[] bridgePieces;
    public BoxCollider2D boxCollider;
    /// <summary>
    /// These arrays match bridgePieces by index and are filled once in Awake, so every respawn can
    /// put the pieces back where they were authored.
    /// </summary>
    Vector2[] bridgePiecesStartPos;
    Quaternion[] bridgePiecesStartRot;

    void Awake() {
        bridgePiecesStartPos = new Vector2[bridgePieces.Length];
        bridgePiecesStartRot = new Quaternion[bridgePieces.Length];
        for (int i = 0; i < bridgePieces.Length; i++) {
            bridgePiecesStartPos[i] = bridgePieces[i].transform.localPosition;
            bridgePiecesStartRot[i] = bridgePieces[i].transform.localRotation;
        }
    }
	
    public override void OnSpawn(List<LevelItem> items) {
        base.OnSpawn(items);

        for (int i = 0; i < bridgePieces.Length; i++) {
            bridgePieces[i].transform.localPosition = bridgePiecesStartPos[i];
            bridgePieces[i].transform.localRotation = bridgePiecesStartRot[i];
            bridgePieces[i].velocity = Vector2.zero;
            bridgePieces[i].isKinematic = true;
        }

        boxCollider.enabled = true;
    }

	public void BreakBridge() {
        SoundEffects.PlayBridgebreak();
        LevelManager.CrushedBridges++;
        boxCollider.enabled = false;
		for(int i = 0; i < bridgePieces.Length; i++) {
			bridgePieces[i].isKinematic = false;
            bridgePieces[i].AddForce(new Vector2(20f * Random.Range(-1f, 1f), Random.Range(80f, 140f)));
		}
    }

    void OnCollisionEnter2D(Collision2D coll) {
        if (coll.gameObject.layer == (int)GameLayers.localPlayer) {
            Ninja ninja = coll.gameObject.GetComponent<Ninja>();
            if (ninja && ninja.IsDiveAttack()) {
                BreakBridge();
            }
        }
    }
}
