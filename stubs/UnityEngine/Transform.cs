// Stand-in for the engine (UnityEngine): Transform and RectTransform (local values, world values through the parent chain).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		Vector3 m_localPosition;
		Quaternion m_localRotation = Quaternion.identity;
		Vector3 m_localScale = Vector3.one;
		[NonSerialized]
		Transform m_parent;
		[NonSerialized]
		List<Transform> m_children = new List<Transform>();

		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
		public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = Valid(value); } }
		public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
		public Vector3 localEulerAngles { get { return m_localRotation.eulerAngles; } set { m_localRotation = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return m_parent != null ? m_parent.TransformPoint(m_localPosition) : m_localPosition; }
			set { m_localPosition = m_parent != null ? m_parent.InverseTransformPoint(value) : value; }
		}

		public Quaternion rotation
		{
			get { return m_parent != null ? m_parent.rotation * m_localRotation : m_localRotation; }
			set { m_localRotation = m_parent != null ? Quaternion.Inverse(m_parent.rotation) * Valid(value) : Valid(value); }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public Vector3 lossyScale { get { return m_parent != null ? Vector3.Scale(m_parent.lossyScale, m_localScale) : m_localScale; } }

		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 r = m_localRotation * Vector3.Scale(m_localScale, p) + m_localPosition;
			return m_parent != null ? m_parent.TransformPoint(r) : r;
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (m_parent != null)
			{
				p = m_parent.InverseTransformPoint(p);
			}
			Vector3 v = Quaternion.Inverse(m_localRotation) * (p - m_localPosition);
			return new Vector3(Div(v.x, m_localScale.x), Div(v.y, m_localScale.y), Div(v.z, m_localScale.z));
		}

		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		/// <summary>The all-zero quaternion (`new Quaternion()`, which the game passes to spawns) counts as no rotation, as in the engine.</summary>
		static Quaternion Valid(Quaternion q) { return q.x == 0f && q.y == 0f && q.z == 0f && q.w == 0f ? Quaternion.identity : q; }

		public Transform parent
		{
			get { return m_parent; }
			set { SetParent(value, true); }
		}

		public Transform root { get { return m_parent != null ? m_parent.root : this; } }
		public int childCount { get { return m_children.Count; } }

		public Transform GetChild(int index) { return m_children[index]; }

		public void SetParent(Transform newParent) { SetParent(newParent, true); }

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (newParent == m_parent)
			{
				return;
			}
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			if (m_parent != null)
			{
				m_parent.m_children.Remove(this);
			}
			m_parent = newParent;
			if (m_parent != null)
			{
				m_parent.m_children.Add(this);
			}
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = m_parent != null ? m_parent.lossyScale : Vector3.one;
				m_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			EngineHost.Sync(gameObject, true);
		}

		/// <summary>Finds a child by name, or by a path of names split by '/'.</summary>
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.m_children)
				{
					if (c.name == part)
					{
						next = c;
						break;
					}
				}
				if (next == null)
				{
					return null;
				}
				t = next;
			}
			return t;
		}

		public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }

		internal void DetachFromParent()
		{
			if (m_parent != null)
			{
				m_parent.m_children.Remove(this);
				m_parent = null;
			}
		}

		/// <summary>The engine swaps the Transform for a RectTransform when one is added.</summary>
		internal RectTransform ToRectTransform()
		{
			RectTransform rt = new RectTransform();
			rt.m_gameObject = m_gameObject;
			rt.m_localPosition = m_localPosition;
			rt.m_localRotation = m_localRotation;
			rt.m_localScale = m_localScale;
			rt.m_parent = m_parent;
			rt.m_children = m_children;
			if (m_parent != null)
			{
				m_parent.m_children[m_parent.m_children.IndexOf(this)] = rt;
			}
			foreach (Transform c in m_children)
			{
				c.m_parent = rt;
			}
			return rt;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100f, 100f);
		public Vector2 pivot = new Vector2(0.5f, 0.5f);

		public Vector2 anchoredPosition
		{
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }
	}
}
