using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Prime31;

/// <summary>
/// The start: builds the scene, then plays it from typed commands, one a line, as a player's taps.
/// </summary>
public static class Program
{
	public const float FRAME = 1f / 60f;

	static int m_fingerId;

	public static void Main(string[] args)
	{
		Scene.Build(args.Length > 0 ? args[0] : ".");
		Run(Console.In, Console.Out);
	}

	/// <summary>
	/// Reads commands until quit or the end of the input.
	/// </summary>
	public static void Run(TextReader input, TextWriter output)
	{
		Frames(2);
		string line;
		while ((line = input.ReadLine()) != null)
		{
			if (!Command(line, output))
			{
				return;
			}
			if (Application.quitRequested)
			{
				output.WriteLine("the game quit");
				EngineHost.Quit();
				return;
			}
		}
	}

	/// <summary>
	/// Runs one command and a couple of frames after it; false after quit.
	/// </summary>
	public static bool Command(string line, TextWriter output)
	{
		string[] words = line.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
		{
			return true;
		}
		output.WriteLine("> " + line.Trim());
		try
		{
			switch (words[0])
			{
				case "click":
					output.WriteLine(Click(words[1], words.Length > 2 ? words[2] : null, words.Length > 3 ? string.Join(" ", words, 3, words.Length - 3) : null));
					break;
				case "swipe":
					Swipe(words[1], words.Length > 2 ? Number(words[2]) : 0.1f);
					break;
				case "tap":
					Tap(new Vector2(Number(words[1]), Number(words[2])));
					break;
				case "back":
					Input.PressKey(KeyCode.Escape);
					break;
				case "wait":
					Frames(Mathf.RoundToInt(Number(words[1]) / FRAME));
					break;
				case "show":
					output.Write(Show());
					return true;
				case "quit":
					EngineHost.Quit();
					return false;
				default:
					output.WriteLine("unknown command: " + words[0]);
					return true;
			}
		}
		catch (Exception e)
		{
			output.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
		}
		Frames(2);
		return true;
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			EngineHost.Frame(FRAME);
		}
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The active object of that name; NAME#N is the N-th of several (from 0).
	/// </summary>
	public static GameObject Find(string name)
	{
		int hash = name.LastIndexOf('#');
		int index = hash > 0 ? int.Parse(name.Substring(hash + 1)) : 0;
		name = hash > 0 ? name.Substring(0, hash) : name;
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
		{
			if (go.name == name && go.activeInHierarchy && index-- == 0)
			{
				return go;
			}
		}
		return null;
	}

	/// <summary>
	/// What a button's onClick does: the public method on one of the object's components, or with no
	/// method the object's own Button.
	/// </summary>
	public static string Click(string objectName, string methodName, string arg)
	{
		GameObject go = Find(objectName);
		if (go == null)
		{
			return "no active object " + objectName;
		}
		if (methodName == null)
		{
			Button button = go.GetComponent<Button>();
			if (button == null || !button.interactable || !button.enabled)
			{
				return objectName + " is no button that takes clicks";
			}
			button.onClick.Invoke();
			return "clicked " + objectName;
		}
		foreach (Component c in go.GetComponents<Component>())
		{
			foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
			{
				object[] args;
				if (m.Name == methodName && Arguments(m.GetParameters(), arg, out args))
				{
					object result = m.Invoke(c, args);
					return "called " + c.GetType().Name + "." + methodName + (result != null ? " = " + result : string.Empty);
				}
			}
		}
		return "no method " + methodName + (arg != null ? "(" + arg + ")" : string.Empty) + " on " + objectName;
	}

	static bool Arguments(ParameterInfo[] parameters, string arg, out object[] args)
	{
		args = new object[parameters.Length];
		for (int i = 0; i < parameters.Length; i++)
		{
			if (i > 0 || arg == null)
			{
				if (!parameters[i].IsOptional)
				{
					return false;
				}
				args[i] = parameters[i].DefaultValue;
				continue;
			}
			args[0] = Convert(arg, parameters[0].ParameterType);
			if (args[0] == null)
			{
				return false;
			}
		}
		return arg == null || parameters.Length > 0;
	}

	static object Convert(string text, Type type)
	{
		if (type == typeof(string))
		{
			return text;
		}
		if (type.IsEnum)
		{
			return Enum.Parse(type, text, true);
		}
		if (type.IsPrimitive)
		{
			return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}
		GameObject go = Find(text);
		if (go != null && type == typeof(GameObject))
		{
			return go;
		}
		return go != null && typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : null;
	}

	/// <summary>
	/// One finger: down, moved 3 cm over four frames, held, lifted. Swipes are read on the screen side
	/// the settings chose.
	/// </summary>
	public static void Swipe(string direction, float holdSeconds)
	{
		Vector2 dir = direction == "up" ? Vector2.up : direction == "down" ? Vector2.down : direction == "left" ? Vector2.left : Vector2.right;
		bool right = GameManager.instance.ninjaInput.swipeDetector.swipeDetectScreen == SwipeDetectScreen.Right;
		Vector2 start = new Vector2(Screen.width * (right ? 0.75f : 0.25f), Screen.height * 0.5f);
		Vector2 step = dir * (3f * TouchKitLite.instance.screenPixelsPerCm / 4f);
		int id = ++m_fingerId;
		Touches(id, start, Vector2.zero, TouchPhase.Began, 1);
		for (int i = 1; i <= 4; i++)
		{
			Touches(id, start + step * i, step, TouchPhase.Moved, 1);
		}
		Touches(id, start + step * 4, Vector2.zero, TouchPhase.Stationary, Mathf.Max(1, Mathf.RoundToInt(holdSeconds / FRAME)));
		Touches(id, start + step * 4, Vector2.zero, TouchPhase.Ended, 1);
	}

	public static void Tap(Vector2 position)
	{
		int id = ++m_fingerId;
		Touches(id, position, Vector2.zero, TouchPhase.Began, 1);
		Touches(id, position, Vector2.zero, TouchPhase.Stationary, 2);
		Touches(id, position, Vector2.zero, TouchPhase.Ended, 1);
	}

	static void Touches(int id, Vector2 position, Vector2 delta, TouchPhase phase, int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			Touch t = new Touch();
			t.fingerId = id;
			t.position = position;
			t.deltaPosition = delta;
			t.phase = phase;
			Input.SetTouches(t);
			EngineHost.Frame(FRAME);
		}
	}

	/// <summary>
	/// The panel stack, the texts on screen, the player's purse and level, the ninja's distance.
	/// </summary>
	public static string Show()
	{
		StringBuilder sb = new StringBuilder();
		sb.Append("panels:");
		FieldInfo stack = typeof(UIPanelManager).GetField("m_panels", BindingFlags.Instance | BindingFlags.NonPublic);
		foreach (UIPanel panel in (List<UIPanel>)stack.GetValue(UIPanelManager.Instance))
		{
			sb.Append(" " + panel.name);
		}
		sb.AppendLine();
		foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
		{
			if (text.isActiveAndEnabled && !string.IsNullOrEmpty(text.text))
			{
				sb.AppendLine("  " + Path(text.transform) + ": " + text.text.Replace("\n", " / "));
			}
		}
		string group = null;
		foreach (Image image in UnityEngine.Object.FindObjectsOfType<Image>())
		{
			bool bar = image.name.EndsWith("Slider") || image.name.EndsWith("Meter");
			if (image.isActiveAndEnabled && (image.overrideSprite != null || bar))
			{
				string parent = Path(image.transform.parent);
				sb.Append(parent == group ? string.Empty : (group != null ? "\n" : string.Empty) + "  " + parent + " images:");
				sb.Append(" " + (bar ? image.name + " " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : image.overrideSprite.name));
				group = parent;
			}
		}
		if (group != null)
		{
			sb.AppendLine();
		}
		sb.Append("buttons:");
		foreach (Button button in UnityEngine.Object.FindObjectsOfType<Button>())
		{
			if (button.isActiveAndEnabled && button.interactable)
			{
				sb.Append(" " + button.name);
			}
		}
		sb.AppendLine();
		if (GameManager.instance.gamePanel.isActiveAndEnabled)
		{
			sb.Append("ahead:");
			Vector3 ninja = Ninja.NinjaPosition();
			float right = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0f, 0f)).x;
			foreach (LevelItem item in UnityEngine.Object.FindObjectsOfType<LevelItem>())
			{
				Vector3 p = item.transform.position;
				if (p.x > ninja.x - 1f && p.x < right + 2f && !(item is Ground || item is SpawnGround || item is ContinueSpawn || item.GetComponent<GoldPickup>() != null))
				{
					sb.Append(string.Format(CultureInfo.InvariantCulture, " {0} {1:+0.0;-0.0;+0.0} (y {2:0.0})", item.name, p.x - ninja.x, p.y));
				}
			}
			sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "  ninja y {0:0.0}{1}{2}", ninja.y, Ninja.coinMagnetOn ? " magnet" : string.Empty, Ninja.heatSeekingOn ? " seekers" : string.Empty));
		}
		AudioSource music = UnityEngine.Object.FindObjectOfType<MusicManager>().GetComponent<AudioSource>();
		sb.AppendLine("music: " + (music.isPlaying ? music.clip.name : "off") + (music.mute ? " (muted)" : string.Empty));
		sb.AppendLine(string.Format("gold {0}  gems {1}  xp {2} (level {3})  distance {4}  run gold {5}  hearts {6}",
			PlayerStats.PlayerGold, PlayerStats.PlayerGems, PlayerStats.ExperiencePoints, PlayerStats.GetExperienceLevel(),
			Ninja.Distance(), PlayerMissionData.Gold, PlayerMissionData.Health));
		return sb.ToString();
	}

	static string Path(Transform t)
	{
		return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
	}
}
