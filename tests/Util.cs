using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Shared setup: a clean engine, a fresh save folder and the host's scene.
/// </summary>
public static class Util
{
	public static string NewFolder()
	{
		string folder = Path.Combine(Path.GetTempPath(), "ninja-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		return folder;
	}

	/// <summary>
	/// A clean engine on a new save folder; the player's stats come from a new save file. The
	/// sign-in platform is active as GameManager.Awake leaves it (stats report events to it).
	/// </summary>
	public static ObfuscatedFile Stats()
	{
		EngineHost.Reset();
		Application.persistentDataPath = NewFolder();
		SocialManager.Initialize();
		ObfuscatedFile file = new ObfuscatedFile("stats");
		PlayerStats.Init(file);
		return file;
	}

	/// <summary>
	/// Builds the host's scene on the save folder and runs its first frames.
	/// </summary>
	public static GameManager Launch(string folder = null)
	{
		GameManager gm = Scene.Build(folder ?? NewFolder());
		Program.Frames(2);
		return gm;
	}

	/// <summary>
	/// A player who has played the tutorial, on the main menu.
	/// </summary>
	public static GameManager Menu(string folder = null)
	{
		GameManager gm = Launch(folder);
		DataStorage.SetTutorialPlayed();
		gm.playTutorial = false;
		Do("click GameManager PlayButton");
		return gm;
	}

	/// <summary>
	/// From the main menu, an endless run built from one section of its level groups, after the start section,
	/// as a group hands its sections to the level builder.
	/// </summary>
	public static void RunOf(GameManager gm, string section)
	{
		MissionData mission = gm.endlessList.missions[0];
		mission.difficultySlider = 0f;
		List<string> drawn = new List<string>(mission.levelGroupEasy.levelList);
		drawn.AddRange(mission.levelGroupMedium.levelList);
		Assert.Contains(section, drawn);
		mission.levelGroupEasy = ScriptableObject.CreateInstance<LevelGroup>();
		mission.levelGroupEasy.levelList = new List<string> { section };
		gm.MainMenuToShowIntro(0, mission, -1, 0);
		Do("click FirstGameControlsPanel CloseButton", "click GamePanel StartPlayingButton");
	}

	/// <summary>
	/// The nearest live T ahead of the ninja within the distance, or null.
	/// </summary>
	public static T Ahead<T>(float within = 30f) where T : Component
	{
		float x = Ninja.NinjaPosition().x;
		T near = null;
		foreach (T item in UnityEngine.Object.FindObjectsOfType<T>())
		{
			float dx = item.transform.position.x - x;
			if (dx > 0f && dx < within && (near == null || item.transform.position.x < near.transform.position.x))
			{
				near = item;
			}
		}
		return near;
	}

	/// <summary>
	/// Waits for a T close ahead, throws a shuriken at it; true if it was broken.
	/// </summary>
	public static bool ThrowAt<T>() where T : Component
	{
		if (!RunUntil(() => Ahead<T>(3.5f) != null, 10f))
		{
			return false;
		}
		T target = Ahead<T>();
		Do("swipe right");
		return RunUntil(() => !target.gameObject.activeInHierarchy, 2f);
	}

	/// <summary>
	/// Typed commands as the host reads them; returns what the host printed.
	/// </summary>
	public static string Do(params string[] lines)
	{
		StringWriter output = new StringWriter();
		foreach (string line in lines)
		{
			Program.Command(line, output);
		}
		return output.ToString();
	}

	public static string Top()
	{
		UIPanel top = UIPanelManager.Instance.TopPanel();
		return top == null ? null : top.name;
	}

	/// <summary>
	/// Frames of play until the condition holds or the seconds run out; true if it held.
	/// </summary>
	public static bool RunUntil(Func<bool> done, float seconds)
	{
		for (int i = 0; i < seconds / Program.FRAME; i++)
		{
			if (done())
			{
				return true;
			}
			EngineHost.Frame(Program.FRAME);
		}
		return done();
	}

	/// <summary>
	/// Edits a saved value behind the game's back, as a player with a file editor would.
	/// </summary>
	public static void Tamper(string fileName, string key)
	{
		string path = Application.persistentDataPath + "/" + GRHash.GetHash(fileName) + ".txt";
		string hashed = GRHash.GetHash(key);
		MemoryStream copy = new MemoryStream();
		using (BinaryReader r = new BinaryReader(File.OpenRead(path)))
		using (BinaryWriter w = new BinaryWriter(copy))
		{
			w.Write(r.ReadInt32());
			w.Write(r.ReadInt64());
			for (int part = 0; part < 3; part++)
			{
				int count = r.ReadInt32();
				w.Write(count);
				for (int i = 0; i < count; i++)
				{
					string k = r.ReadString();
					w.Write(k);
					if (part == 0)
					{
						int v = r.ReadInt32();
						w.Write(k == hashed ? v ^ 0x40 : v);
					}
					else
					{
						string v = r.ReadString();
						w.Write(k == hashed ? v + "1" : v);
					}
				}
			}
		}
		File.WriteAllBytes(path, copy.ToArray());
	}
}
