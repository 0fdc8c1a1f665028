/*
 * Base class for placed level objects. Save writes position, instance ids and sprite sorting
 * orders into a BSON object, and Load reads them back with an offset. After all items are loaded,
 * OnSpawn uses the saved ids to put each item under its saved parent. Despawn then detaches those
 * children before the object goes back to TrashMan.
 */
using Kernys.Bson;
using UnityEngine;
using System.Collections.Generic;

public class LevelItem : MonoBehaviour {
    public int spawnOnLevel;
	public GameObject parent;
    
    [HideInInspector]
    public int instanceID = -1;

    /// <summary>
    /// -1 means no parent, and OnSpawn then leaves the transform as it is.
    /// </summary>
    [HideInInspector]
    public int parentInstanceID = -1;

    [HideInInspector]
    public List<LevelItem> levelItemChildren = new List<LevelItem>();

    /// <summary>
    /// Null input is ignored, and any subclass OnDespawn runs before the object is returned to the
    /// pool.
    /// </summary>
    public static void Despawn(LevelItem item) {
        if (item != null) {
            item.OnDespawn();
            TrashMan.despawn(item.gameObject);
        }
    }

	public void PlayBreakEffect(GameObject effectPrefab) {
		GameObject breakEffectObj = TrashMan.spawn(effectPrefab, transform.position, Quaternion.identity);

		BreakEffect breakEffect = breakEffectObj.GetComponent<BreakEffect>();
		if (breakEffect != null) {
			breakEffect.PlayBreakEffect();
		}
	}

    /// <summary>
    /// Unlike OnDespawn, this detaches every recorded child, whether or not it still sits under
    /// this transform.
    /// </summary>
    public virtual void DeParentChildren() {
        for (int i = levelItemChildren.Count - 1; i >= 0; i--) {
            levelItemChildren[i].gameObject.transform.parent = null;
        }

        levelItemChildren.Clear();
    }

    public virtual void OnDespawn() {
        for (int i = levelItemChildren.Count - 1; i >= 0; i--) {
            // A child despawned before may have been spawned again under another parent.
            if (levelItemChildren[i].transform.parent == transform) {
                levelItemChildren[i].gameObject.transform.parent = null;
            }
        }

        levelItemChildren.Clear();
    }

    /// <summary>
    /// Load must already have filled the ids on every item; only the first item with a matching id
    /// becomes the parent.
    /// </summary>
    public virtual void OnSpawn(List<LevelItem> items) {
        if (parentInstanceID != -1) {
            for (int i = 0; i < items.Count; i++) {
                if (items[i].instanceID == parentInstanceID) {
                    transform.parent = items[i].gameObject.transform;
                    items[i].levelItemChildren.Add(this);
                    break;
                }
            }
        }
    }

	public virtual GameObject Save(BSONObject obj) {
		// Load reads this back as instanceID, and a child's "parent" value must equal it for
		// OnSpawn to link the two.
		obj["id"] = gameObject.GetInstanceID();
		obj["x"] = (double)transform.localPosition.x;
		obj["y"] = (double)transform.localPosition.y;
		obj["parent"] = parent == null ? -1 : parent.GetInstanceID();

		// Inactive children are included; the root uses "srLayer" and each child uses "srLayer"
		// plus its name, so children with the same name share one key.
		SpriteRenderer[] srList = GetComponentsInChildren<SpriteRenderer>(true);
		for (int i = 0; i < srList.Length; i++) {
			if (srList[i].gameObject == gameObject) {
				obj["srLayer"] = srList[i].sortingOrder;
			} else {
				obj["srLayer" + srList[i].gameObject.name] = srList[i].sortingOrder;
			}
		}

		return gameObject;
	}

	public virtual void Load(BSONValue obj, Vector2 offset) {
        instanceID = obj["id"].int32Value;
        parentInstanceID = obj["parent"].int32Value;
		float x = (float)obj["x"].doubleValue + offset.x;
		float y = (float)obj["y"].doubleValue + offset.y;
		// A Vector2 sets local z to 0; saved 2, 1 with offset 10, 0 gives 12, 1.
		transform.localPosition = new Vector2(x, y);

		SpriteRenderer[] srList = GetComponentsInChildren<SpriteRenderer>(true);
		for (int i = 0; i < srList.Length; i++) {
			if (srList[i].gameObject == gameObject && obj.ContainsKey("srLayer")) {
				srList[i].sortingOrder = obj["srLayer"].int32Value;	
			}
			else if (obj.ContainsKey("srLayer" + srList[i].gameObject.name)) {
				srList[i].sortingOrder = obj["srLayer" + srList[i].gameObject.name].int32Value;
			}
		}
	}
}
