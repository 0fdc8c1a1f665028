// Stand-in for the engine (UnityEngine): GameObject, Component and Behaviour.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1,
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true;
		internal bool m_isAsset;
		Transform m_transform;

		public int layer;
		/// <summary>
		/// Any string can be stored here, while the engine throws when a tag not defined in the
		/// project is assigned.
		/// </summary>
		public string tag = "Untagged";

		public GameObject()
			: this("New Game Object")
		{
		}

		public GameObject(string name)
			: this(name, false, false)
		{
		}

		public GameObject(string name, params Type[] components)
			: this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0, false)
		{
			foreach (Type t in components)
			{
				AddComponent(t);
			}
		}

		internal GameObject(string name, bool rectTransform, bool clone)
		{
			this.name = name;
			EngineHost.Register(this);
			m_transform = rectTransform ? new RectTransform() : new Transform();
			Attach(m_transform);
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_activeSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_transform; t != null; t = t.parent)
				{
					if (!t.gameObject.m_activeSelf)
					{
						return false;
					}
				}
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (m_activeSelf != value)
			{
				m_activeSelf = value;
				EngineHost.Sync(this, true);
			}
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		internal void Attach(Component c)
		{
			c.m_gameObject = this;
			m_components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !m_isAsset)
			{
				EngineHost.RegisterBehaviour(mb);
			}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform))
			{
				return m_transform;
			}
			if (type == typeof(RectTransform))
			{
				if (!(m_transform is RectTransform))
				{
					m_transform = m_transform.ToRectTransform();
					m_components[0] = m_transform;
				}
				return m_transform;
			}
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				// Only the first type each RequireComponent names is added here, while the engine
				// also adds the second and third types the attribute can hold.
				if (req.m_Type0 != null && GetComponent(req.m_Type0) == null)
				{
					AddComponent(req.m_Type0);
				}
			}
			Component c = (Component)CreateInstance(type);
			Attach(c);
			EngineHost.Sync(this, false);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components)
			{
				if (type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in m_components)
			{
				if (c is T)
				{
					list.Add((T)(object)c);
				}
			}
			return list.ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> list = new List<T>();
			CollectInChildren(this, includeInactive, list);
			return list.ToArray();
		}

		static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !go.activeInHierarchy)
			{
				return;
			}
			list.AddRange(go.GetComponents<T>());
			for (int i = 0; i < go.m_transform.childCount; i++)
			{
				CollectInChildren(go.m_transform.GetChild(i).gameObject, includeInactive, list);
			}
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		/// <summary>Calls the method of that name on every MonoBehaviour of this object (also disabled ones), as the engine does.</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.m_destroyed && mb.Send(methodName, value))
				{
					received = true;
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }

		public string tag
		{
			get { return m_gameObject.tag; }
			set { m_gameObject.tag = value; }
		}

		internal override string GetName() { return m_gameObject != null ? m_gameObject.name : base.GetName(); }

		internal override void SetName(string value)
		{
			if (m_gameObject != null)
			{
				m_gameObject.name = value;
			}
			else
			{
				base.SetName(value);
			}
		}

		public bool CompareTag(string tag) { return m_gameObject.tag == tag; }
		public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }
		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return m_gameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName) { m_gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { m_gameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { m_gameObject.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled != value)
				{
					m_enabled = value;
					if (m_gameObject != null)
					{
						EngineHost.Sync(m_gameObject, false);
					}
				}
			}
		}

		public bool isActiveAndEnabled { get { return m_enabled && m_gameObject != null && m_gameObject.activeInHierarchy; } }
	}
}
