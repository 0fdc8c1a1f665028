/*
 * Tweens the rigidbody toward endPoint through GoKitLite physics tweens when the ninja enters the
 * trigger. It also adds the motion settings to the LevelItem save format. OnSpawn clears
 * movedThisSpawn and StartMovement sets it, so a one-way mover runs only once per spawn. OnDespawn
 * stops any running tween.
 */
using UnityEngine;
using System.Collections.Generic;
using Kernys.Bson;

public class MovingObject : LevelItem
{
    public Transform endPoint;
    public int loopCount = 1;
    public float duration = 1f;
    public float delay;
    public SerializedGoKitEasing easingType;
    public bool pingPongLoop = true;
    public BoxCollider2D startTrigger;

    protected Rigidbody2D m_rigidbody2d;
    protected GoKitLite.PhysicsTweenReference tweenID;

    private bool movedThisSpawn;

    public void StartMovement()
    {
        // If its a one way trip the moving object cant be called unless its despawned and respawned.
        if(!pingPongLoop && movedThisSpawn){
            return;
        }

        if (m_rigidbody2d == null) {
            m_rigidbody2d = GetComponent<Rigidbody2D>();
        }

        // Stopping first keeps two tweens from driving the same body at once.
        if(tweenID.active){
            tweenID.stop();
        }

        // Aims at endPoint's world position as it is at this call, and passes loopCount with
        // either loop type.
        tweenID = GoKitLite.instance.physicsPositionTo(m_rigidbody2d, duration, endPoint.position, delay, easingType.function).setLoopType(pingPongLoop
            ? GoKitLite.LoopType.PingPong
            : GoKitLite.LoopType.None, loopCount).getReference();

        movedThisSpawn = true;
    }

    public override void OnSpawn(List<LevelItem> items) {
        base.OnSpawn(items);
        movedThisSpawn = false;
    }

    public override void OnDespawn() {
        base.OnDespawn();
        tweenID.stop();
    }

	public override GameObject Save(BSONObject obj) {
		base.Save(obj);
		obj["endx"] = (double)endPoint.localPosition.x;
		obj["endy"] = (double)endPoint.localPosition.y;
		obj["loop"] = loopCount;
		obj["duration"] = (double)duration;
		obj["delay"] = (double)delay;
		// Only the trigger width is saved, so Load keeps the prefab's height.
		obj["trigw"] = (double)startTrigger.size.x;
		obj["looptype"] = pingPongLoop == true ? 1 : 0;
		return gameObject;
	}

	public override void Load(BSONValue obj, Vector2 offset) {
		base.Load(obj, offset);

		float x = (float)obj["endx"].doubleValue;
		float y = (float)obj["endy"].doubleValue;
		// Unlike the base position, the end point gets no offset and stays local to its parent.
		endPoint.localPosition = new Vector2(x, y);
		loopCount = obj["loop"].int32Value;
		// Any nonzero value means ping-pong.
		pingPongLoop = obj["looptype"].int32Value == 0 ? false : true;
		duration = (float)obj["duration"].doubleValue;
		delay = (float)obj["delay"].doubleValue;
		Vector2 v = startTrigger.size;
		v.x = (float)obj["trigw"].doubleValue;
		startTrigger.size = v;
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		// The tween check stops a repeated entry from restarting a tween that is already running.
		if (other.gameObject.layer == (int) GameLayer.NinjaLayer && !tweenID.active) {
            StartMovement();
		}
    }
}
