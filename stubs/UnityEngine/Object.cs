// Stand-in for the engine (UnityEngine): Object (lifetime, Instantiate as a deep copy, Destroy, Find), assets and attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>
	/// Instantiate copies a hierarchy in two passes: it first builds every object and component and
	/// records each source-to-copy pair in one map, then copies saved fields, so that any reference
	/// into the copied hierarchy can be pointed at its copy; engine messages are held back until
	/// the copy is placed.
	/// </summary>
	public class Object
	{
		static int s_nextId = 1;

		readonly int m_instanceId;
		string m_name = "";
		internal bool m_destroyed;

		public Object()
		{
			m_instanceId = s_nextId++;
		}

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName() { return m_name; }
		internal virtual void SetName(string value) { m_name = value; }

		public int GetInstanceID() { return m_instanceId; }

		public static implicit operator bool(Object o) { return (object)o != null && !o.m_destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a;
			bool bNull = !b;
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && m_destroyed); }
		public override int GetHashCode() { return m_instanceId; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// ---- Instantiate ----

		public static Object Instantiate(Object original) { return Clone(original, null, false, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, null, false, new Pose(position, rotation)); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Clone(original, parent, true, new Pose(position, rotation)); }
		public static Object Instantiate(Object original, Transform parent) { return Clone(original, parent, false, null); }
		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return Clone(original, parent, instantiateInWorldSpace, null); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, false, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, null, false, new Pose(position, rotation)); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Clone(original, parent, true, new Pose(position, rotation)); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent, false, null); }

		sealed class Pose
		{
			public Vector3 position;
			public Quaternion rotation;

			public Pose(Vector3 position, Quaternion rotation)
			{
				this.position = position;
				this.rotation = rotation;
			}
		}

		static Object Clone(Object original, Transform parent, bool worldSpace, Pose pose)
		{
			if (!original)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject sourceRoot = original is GameObject ? (GameObject)original : (original is Component ? ((Component)original).gameObject : null);
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			if (sourceRoot == null)
			{
				Object copy = (Object)CreateInstance(original.GetType());
				CopyFields(original, copy, map);
				copy.m_name = original.name + "(Clone)";
				return copy;
			}

			// No messages until the whole copy is made and placed.
			EngineHost.s_suspended++;
			GameObject root;
			try
			{
				List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
				root = CloneObjects(sourceRoot, null, map, pairs);
				root.name = sourceRoot.name + "(Clone)";
				foreach (KeyValuePair<Component, Component> pair in pairs)
				{
					CopyFields(pair.Key, pair.Value, map);
				}
				Transform t = root.transform;
				if (pose != null)
				{
					t.localPosition = pose.position;
					t.localRotation = pose.rotation;
				}
				if (parent != null)
				{
					t.SetParent(parent, worldSpace);
				}
			}
			finally
			{
				EngineHost.s_suspended--;
			}
			EngineHost.Sync(root, true);
			return (Object)map[original];
		}

		static GameObject CloneObjects(GameObject source, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject copy = new GameObject(source.name, source.transform is RectTransform, true);
			map[source] = copy;
			copy.layer = source.layer;
			copy.tag = source.tag;
			copy.m_activeSelf = source.m_activeSelf;
			Transform st = source.transform;
			Transform ct = copy.transform;
			map[st] = ct;
			pairs.Add(new KeyValuePair<Component, Component>(st, ct));
			if (parent != null)
			{
				ct.SetParent(parent, false);
			}
			foreach (Component c in source.m_components)
			{
				if (c is Transform)
				{
					continue;
				}
				Component cc = (Component)CreateInstance(c.GetType());
				copy.Attach(cc);
				map[c] = cc;
				pairs.Add(new KeyValuePair<Component, Component>(c, cc));
			}
			for (int i = 0; i < st.childCount; i++)
			{
				CloneObjects(st.GetChild(i).gameObject, ct, map, pairs);
			}
			return copy;
		}

		internal static object CreateInstance(Type type)
		{
			ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);
		}

		static bool IsEngineType(Type t)
		{
			return t.Namespace != null && t.Namespace.StartsWith("UnityEngine", StringComparison.Ordinal);
		}

		/// <summary>Fields the engine would save: public or [SerializeField], not static, readonly or [NonSerialized]; engine types keep all their fields.</summary>
		static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				if (t == typeof(Object) || t == typeof(Component) || t == typeof(MonoBehaviour))
				{
					continue;
				}
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized)
					{
						continue;
					}
					if (f.IsPublic || IsEngineType(t) || f.IsDefined(typeof(SerializeField), true))
					{
						yield return f;
					}
				}
			}
		}

		static void CopyFields(object source, object target, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in SerializedFields(source.GetType()))
			{
				object value;
				if (TryCopyValue(f.GetValue(source), f.FieldType, map, out value))
				{
					f.SetValue(target, value);
				}
			}
		}

		static bool IsSerializable(Type t)
		{
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| (t.IsValueType && IsEngineType(t))
				|| (t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && (t.Namespace == null || !t.Namespace.StartsWith("System", StringComparison.Ordinal)));
		}

		/// <summary>Copies a saved value: references into the copied hierarchy are remapped, lists and plain classes are copied deep.</summary>
		static bool TryCopyValue(object value, Type type, Dictionary<object, object> map, out object result)
		{
			result = value;
			if (type.IsArray)
			{
				Type et = type.GetElementType();
				if (!IsSerializable(et))
				{
					return false;
				}
				if (value == null)
				{
					return true;
				}
				Array src = (Array)value;
				Array dst = Array.CreateInstance(et, src.Length);
				for (int i = 0; i < src.Length; i++)
				{
					object v;
					TryCopyValue(src.GetValue(i), et, map, out v);
					dst.SetValue(v, i);
				}
				result = dst;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type et = type.GetGenericArguments()[0];
				if (!IsSerializable(et))
				{
					return false;
				}
				if (value == null)
				{
					return true;
				}
				IList dst = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
				{
					object v;
					TryCopyValue(item, et, map, out v);
					dst.Add(v);
				}
				result = dst;
				return true;
			}
			if (!IsSerializable(type))
			{
				return false;
			}
			// A null field of a plain [Serializable] class stays null in the copy, whereas Unity's
			// serializer gives such a field a new default instance.
			if (value == null || type.IsPrimitive || type.IsEnum || type == typeof(string) || (type.IsValueType && IsEngineType(type)))
			{
				return true;
			}
			if (value is Object)
			{
				object mapped;
				if (map.TryGetValue(value, out mapped))
				{
					result = mapped;
				}
				return true;
			}
			// A plain [Serializable] class or struct: copied member by member.
			object copy = type.IsValueType ? value : CreateInstance(value.GetType());
			CopyFields(value, copy, map);
			result = copy;
			return true;
		}

		// ---- Destroy and find ----

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (obj)
			{
				EngineHost.QueueDestroy(obj, Time.time + t);
			}
		}

		/// <summary>
		/// Unity moves the object to a scene that survives scene loads; here the call does nothing.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			// Scenes are never reloaded here: everything lives until destroyed.
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = EngineHost.FindAll(type);
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++)
			{
				result.SetValue(found[i], i);
			}
			return (Object[])result;
		}

		public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }

		public static Object FindObjectOfType(Type type)
		{
			List<Object> found = EngineHost.FindAll(type);
			return found.Count > 0 ? found[0] : null;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
	}

	public class ScriptableObject : Object
	{
		/// <summary>
		/// This only runs the parameterless constructor, whereas Unity's
		/// ScriptableObject.CreateInstance also sends Awake and OnEnable to the new object.
		/// </summary>
		public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Object.CreateInstance(type); }
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
	}

	public class TextAsset : Object
	{
		byte[] m_bytes;

		public TextAsset()
			: this("")
		{
		}

		public TextAsset(string text)
		{
			m_bytes = System.Text.Encoding.UTF8.GetBytes(text ?? "");
		}

		public TextAsset(byte[] bytes)
		{
			m_bytes = bytes ?? new byte[0];
		}

		public byte[] bytes { get { return m_bytes; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(m_bytes); } }
		public override string ToString() { return text; }
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	/// <summary>Art is not rebuilt: a sprite is a named blank placeholder.</summary>
	public class Sprite : Object
	{
		public static Sprite Create(string name)
		{
			Sprite s = new Sprite();
			s.name = name;
			return s;
		}
	}

	/// <summary>Sound is not rebuilt: a clip is a named blank placeholder.</summary>
	public class AudioClip : Object
	{
		public float length;

		/// <summary>
		/// Unity's AudioClip.Create takes a sample count, channels and frequency and holds audio
		/// data; this one only stores a name and the given length.
		/// </summary>
		public static AudioClip Create(string name, float length)
		{
			AudioClip c = new AudioClip();
			c.name = name;
			c.length = length;
			return c;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class ContextMenu : Attribute
	{
		public readonly string menuItem;

		public ContextMenu(string itemName)
		{
			menuItem = itemName;
		}
	}
}
