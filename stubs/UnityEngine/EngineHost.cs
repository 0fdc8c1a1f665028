// Stand-in for the engine (UnityEngine): EngineHost, the frame loop and life cycle the host drives (not engine API), and Time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float fixedDeltaTime { get; set; }
		public static float timeScale { get; set; }

		static Time()
		{
			Reset();
		}

		internal static void Reset()
		{
			time = deltaTime = unscaledTime = unscaledDeltaTime = 0f;
			frameCount = 0;
			fixedDeltaTime = 0.02f;
			timeScale = 1f;
		}
	}

	/// <summary>What the engine itself does for a game: scene loading, the frame loop, pause and quit. Not engine API.</summary>
	public static class EngineHost
	{
		static readonly List<GameObject> s_objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<Object, float>> s_destroyQueue = new List<KeyValuePair<Object, float>>();
		static bool s_loading;
		static double s_time;
		static double s_fixedTime;
		internal static int s_suspended;

		/// <summary>Builds a scene: Awake/OnEnable wait until build has run, then go to every active object in creation order.</summary>
		public static void LoadScene(Action build)
		{
			s_loading = true;
			try
			{
				build();
			}
			finally
			{
				s_loading = false;
			}
			foreach (GameObject go in s_objects.ToArray())
			{
				Sync(go, false);
			}
		}

		/// <summary>The object (and its children) is an asset, such as a prefab: not in the scene and sent no messages.</summary>
		public static void MarkAsAsset(GameObject prefab)
		{
			prefab.m_isAsset = true;
			s_objects.Remove(prefab);
			foreach (Component c in prefab.m_components)
			{
				if (c is MonoBehaviour)
				{
					s_behaviours.Remove((MonoBehaviour)c);
				}
			}
			for (int i = 0; i < prefab.transform.childCount; i++)
			{
				MarkAsAsset(prefab.transform.GetChild(i).gameObject);
			}
		}

		/// <summary>One engine frame of unscaledDt seconds of real time.</summary>
		public static void Frame(float unscaledDt)
		{
			Input.BeginFrame();
			Time.frameCount++;
			Time.unscaledDeltaTime = unscaledDt;
			Time.unscaledTime += unscaledDt;
			// deltaTime is not capped here, while the engine limits it to Time.maximumDeltaTime (a
			// third of a second by default), which also bounds the fixed steps of one frame; here
			// a 1 s frame runs 50 FixedUpdates at 0.02.
			float dt = unscaledDt * Time.timeScale;
			Time.deltaTime = dt;
			s_time += dt;
			Time.time = (float)s_time;

			RunStarts();
			if (dt > 0f)
			{
				// Fixed steps catch up with scaled time.
				float fixedDt = Time.fixedDeltaTime;
				while (s_fixedTime + fixedDt <= s_time + 1e-6)
				{
					s_fixedTime += fixedDt;
					// Only deltaTime switches to the fixed step here. Time.time keeps the frame's
					// value during FixedUpdate, whereas the engine answers Time.fixedTime there.
					Time.deltaTime = fixedDt;
					Broadcast("FixedUpdate");
					Physics2D.Simulate(fixedDt);
				}
				Time.deltaTime = dt;
			}
			RunStarts();
			Broadcast("Update");
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
			{
				if (!mb.m_destroyed && mb.m_coroutines.Count > 0)
				{
					mb.TickCoroutines();
				}
			}
			Broadcast("LateUpdate");
			ProcessDestroys();
			Input.EndFrame();
		}

		/// <summary>Sends OnApplicationPause(paused) (prefs are written when the game goes to the background).</summary>
		public static void Pause(bool paused)
		{
			SendToActive("OnApplicationPause", paused);
			if (paused)
			{
				PlayerPrefs.Save();
			}
		}

		/// <summary>Sends OnApplicationQuit and writes the prefs, as the engine does when the game ends.</summary>
		public static void Quit()
		{
			SendToActive("OnApplicationQuit", null);
			PlayerPrefs.Save();
		}

		/// <summary>Forgets every object, timer, input and registered resource (tests start clean).</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_objects)
			{
				MarkDestroyed(go);
			}
			s_objects.Clear();
			s_behaviours.Clear();
			s_destroyQueue.Clear();
			s_loading = false;
			s_suspended = 0;
			s_time = 0.0;
			s_fixedTime = 0.0;
			Time.Reset();
			Input.Reset();
			Resources.Reset();
			PlayerPrefs.Reset();
			Application.Reset();
			AudioListener.volume = 1f;
			UnityEngine.Analytics.Analytics.Reset();
		}

		internal static void Register(GameObject go)
		{
			s_objects.Add(go);
		}

		internal static void RegisterBehaviour(MonoBehaviour mb)
		{
			s_behaviours.Add(mb);
		}

		/// <summary>Brings the messages of the object's behaviours (and its children's) in line with its activation: Awake, OnEnable, OnDisable.</summary>
		internal static void Sync(GameObject go, bool children)
		{
			if (s_loading || s_suspended > 0 || go.m_isAsset || go.m_destroyed)
			{
				return;
			}
			bool active = go.activeInHierarchy;
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_destroyed)
				{
					continue;
				}
				if (active)
				{
					if (!go.activeInHierarchy)
					{
						break;
					}
					if (!mb.m_awoken)
					{
						mb.m_awoken = true;
						mb.Send("Awake");
					}
					if (mb.enabled && !mb.m_enableCalled && go.activeInHierarchy && !mb.m_destroyed)
					{
						mb.m_enableCalled = true;
						mb.Send("OnEnable");
					}
					else if (!mb.enabled && mb.m_enableCalled)
					{
						mb.m_enableCalled = false;
						mb.Send("OnDisable");
					}
				}
				else
				{
					if (mb.m_enableCalled)
					{
						mb.m_enableCalled = false;
						mb.Send("OnDisable");
					}
					mb.StopAllCoroutines();
				}
			}
			if (children)
			{
				foreach (Transform child in go.transform)
				{
					Sync(child.gameObject, true);
				}
			}
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
			{
				if (mb.m_enableCalled && !mb.m_started && !mb.m_destroyed)
				{
					mb.m_started = true;
					mb.Send("Start");
				}
			}
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
			{
				if (mb.m_enableCalled && mb.m_started && !mb.m_destroyed)
				{
					mb.Send(message);
				}
			}
		}

		static void SendToActive(string message, object arg)
		{
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
			{
				if (mb.m_awoken && !mb.m_destroyed && mb.gameObject.activeInHierarchy)
				{
					mb.Send(message, arg);
				}
			}
		}

		internal static List<Object> FindAll(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in s_objects)
			{
				if (go.m_destroyed || !go.activeInHierarchy)
				{
					continue;
				}
				if (type.IsInstanceOfType(go))
				{
					found.Add(go);
				}
				foreach (Component c in go.m_components)
				{
					if (type.IsInstanceOfType(c))
					{
						found.Add(c);
					}
				}
			}
			return found;
		}

		internal static void QueueDestroy(Object obj, float when)
		{
			s_destroyQueue.Add(new KeyValuePair<Object, float>(obj, when));
		}

		static void ProcessDestroys()
		{
			foreach (KeyValuePair<Object, float> entry in s_destroyQueue.ToArray())
			{
				if (entry.Value <= Time.time + 1e-5f && s_destroyQueue.Remove(entry))
				{
					DestroyNow(entry.Key);
				}
			}
			s_objects.RemoveAll(go => go.m_destroyed);
			s_behaviours.RemoveAll(mb => mb.m_destroyed);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.m_destroyed)
			{
				return;
			}
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (go != null)
			{
				SendDestroyMessages(go);
				go.transform.DetachFromParent();
				MarkDestroyed(go);
			}
			else if (comp is Transform)
			{
				Debug.LogError("Destroying the transform component is not allowed.");
			}
			else if (comp != null)
			{
				SendDestroyMessages(comp);
				comp.m_destroyed = true;
				comp.gameObject.m_components.Remove(comp);
			}
			else
			{
				obj.m_destroyed = true;
			}
		}

		static void SendDestroyMessages(GameObject go)
		{
			foreach (Component c in go.m_components.ToArray())
			{
				SendDestroyMessages(c);
			}
			foreach (Transform child in go.transform)
			{
				SendDestroyMessages(child.gameObject);
			}
		}

		static void SendDestroyMessages(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || mb.m_destroyed)
			{
				return;
			}
			mb.StopAllCoroutines();
			if (mb.m_enableCalled)
			{
				mb.m_enableCalled = false;
				mb.Send("OnDisable");
			}
			if (mb.m_awoken)
			{
				mb.Send("OnDestroy");
			}
		}

		static void MarkDestroyed(GameObject go)
		{
			go.m_destroyed = true;
			foreach (Component c in go.m_components)
			{
				c.m_destroyed = true;
			}
			foreach (Transform child in go.transform)
			{
				MarkDestroyed(child.gameObject);
			}
		}
	}
}
