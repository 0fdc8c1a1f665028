// Stand-in for the engine (UnityEngine): Camera, SpriteRenderer, Animator and sound; drawing and sound are not rebuilt, the values are kept.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f;

		/// <summary>The first active camera tagged MainCamera (else the first active camera).</summary>
		public static Camera main
		{
			get
			{
				Camera[] cameras = FindObjectsOfType<Camera>();
				foreach (Camera c in cameras)
				{
					if (c.enabled && c.CompareTag("MainCamera"))
					{
						return c;
					}
				}
				return cameras.Length > 0 ? cameras[0] : null;
			}
		}

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>Orthographic: pixel (0,0) is the bottom left of the view, z is the distance in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float x = (p.x / Screen.width * 2f - 1f) * orthographicSize * aspect;
			float y = (p.y / Screen.height * 2f - 1f) * orthographicSize;
			return new Vector3(c.x + x, c.y + y, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float x = ((p.x - c.x) / (orthographicSize * aspect) + 1f) / 2f * Screen.width;
			float y = ((p.y - c.y) / orthographicSize + 1f) / 2f * Screen.height;
			return new Vector3(x, y, p.z - c.z);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;

		/// <summary>Drawn by the main camera: enabled, active and its position inside the camera's view.</summary>
		public bool isVisible
		{
			get
			{
				Camera cam = Camera.main;
				if (!enabled || !gameObject.activeInHierarchy || cam == null)
				{
					return false;
				}
				Vector3 p = cam.WorldToScreenPoint(transform.position);
				return p.x >= 0f && p.x <= Screen.width && p.y >= 0f && p.y <= Screen.height;
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX;
		public bool flipY;
	}

	public class Animator : Behaviour
	{
		/// <summary>The last trigger set and the last state played, for the host to print.</summary>
		public string lastTrigger;
		public string lastState;
		[NonSerialized]
		public Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetTrigger(string name) { lastTrigger = name; }
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
		public void Play(string stateName) { lastState = stateName; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool mute;
		public bool loop;
		public bool playOnAwake = true;
		public bool ignoreListenerVolume;
		/// <summary>The last clip PlayOneShot was given, for the host to print.</summary>
		public AudioClip lastOneShot;
		[NonSerialized]
		bool m_playing;
		[NonSerialized]
		float m_startTime;

		/// <summary>Playing until stopped, or until the clip's length has passed when not looping.</summary>
		public bool isPlaying { get { return m_playing && (loop || (clip != null && Time.unscaledTime - m_startTime < clip.length)); } }

		public void Play()
		{
			m_playing = true;
			m_startTime = Time.unscaledTime;
		}

		public void Stop() { m_playing = false; }
		public void Pause() { m_playing = false; }
		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
		public void PlayOneShot(AudioClip clip, float volumeScale) { lastOneShot = clip; }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}
}
