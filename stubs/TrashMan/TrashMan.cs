// Replacement for the outside library TrashMan: pools of prefab copies, spawned by prefab or by the prefab's name.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One pool: the prefab, how many copies are made at once and how many more when it runs empty.
/// </summary>
public class TrashManRecycleBin
{
	public GameObject prefab;
	public int instancesToPreallocate = 5;
	public int instancesToAllocateIfEmpty = 1;

	internal List<GameObject> m_free = new List<GameObject>();

	internal void Allocate(int count)
	{
		for (int i = 0; i < count; i++)
		{
			GameObject go = Object.Instantiate(prefab);
			go.name = prefab.name;
			go.SetActive(false);
			m_free.Add(go);
			TrashMan.instance.m_binByObject[go.GetInstanceID()] = this;
		}
	}

	internal GameObject Take()
	{
		if (m_free.Count == 0)
		{
			Allocate(Mathf.Max(1, instancesToAllocateIfEmpty));
		}
		GameObject go = m_free[m_free.Count - 1];
		m_free.RemoveAt(m_free.Count - 1);
		return go;
	}
}

public class TrashMan : MonoBehaviour
{
	private static TrashMan m_instance;

	private Dictionary<string, TrashManRecycleBin> m_binByName = new Dictionary<string, TrashManRecycleBin>();
	private Dictionary<int, TrashManRecycleBin> m_binByPrefab = new Dictionary<int, TrashManRecycleBin>();
	internal Dictionary<int, TrashManRecycleBin> m_binByObject = new Dictionary<int, TrashManRecycleBin>();

	internal static TrashMan instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = new GameObject("TrashMan").AddComponent<TrashMan>();
			}
			return m_instance;
		}
	}

	/// <summary>
	/// Registers a pool and makes its first copies.
	/// </summary>
	public static void manageRecycleBin(TrashManRecycleBin recycleBin)
	{
		if (instance.m_binByName.ContainsKey(recycleBin.prefab.name))
		{
			Debug.LogError("TrashMan: a recycle bin for " + recycleBin.prefab.name + " already exists");
			return;
		}
		instance.m_binByName[recycleBin.prefab.name] = recycleBin;
		instance.m_binByPrefab[recycleBin.prefab.GetInstanceID()] = recycleBin;
		recycleBin.Allocate(recycleBin.instancesToPreallocate);
	}

	public static GameObject spawn(GameObject go)
	{
		return spawn(go, Vector3.zero, Quaternion.identity);
	}

	/// <summary>
	/// Takes a copy from the prefab's pool (a plain copy if it has none) and activates it at the position.
	/// </summary>
	public static GameObject spawn(GameObject go, Vector3 position, Quaternion rotation)
	{
		TrashManRecycleBin bin;
		if (!instance.m_binByPrefab.TryGetValue(go.GetInstanceID(), out bin))
		{
			return Object.Instantiate(go, position, rotation);
		}
		return Activate(bin.Take(), position, rotation);
	}

	public static GameObject spawn(string gameObjectName, Vector3 position, Quaternion rotation)
	{
		TrashManRecycleBin bin;
		if (!instance.m_binByName.TryGetValue(gameObjectName, out bin))
		{
			Debug.LogError("TrashMan: no recycle bin for " + gameObjectName);
			return null;
		}
		return Activate(bin.Take(), position, rotation);
	}

	private static GameObject Activate(GameObject go, Vector3 position, Quaternion rotation)
	{
		go.transform.position = position;
		go.transform.rotation = rotation;
		go.SetActive(true);
		return go;
	}

	/// <summary>
	/// Deactivates a pooled object back into its pool, a dynamic body at rest; an object of no pool is destroyed.
	/// </summary>
	public static void despawn(GameObject go)
	{
		if (go == null)
		{
			return;
		}
		TrashManRecycleBin bin;
		if (!instance.m_binByObject.TryGetValue(go.GetInstanceID(), out bin))
		{
			Object.Destroy(go);
			return;
		}
		if (bin.m_free.Contains(go))
		{
			return;
		}
		go.SetActive(false);
		go.transform.parent = null;
		Rigidbody2D body = go.GetComponent<Rigidbody2D>();
		if (body != null && !body.isKinematic)
		{
			body.velocity = Vector2.zero;
		}
		bin.m_free.Add(go);
	}
}
