using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Screen texts by key, read once from Resources/Strings.txt: one "KEY=text" a line, "\n" in a
/// text is a line break, empty lines and lines starting with # are skipped.
/// </summary>
public static class Language
{
	private const string STRINGS_PATH = "Strings";

	private static Dictionary<string, string> m_strings;

	/// <summary>
	/// A key missing from the file returns the key itself.
	/// </summary>
	public static string Get(string key)
	{
		if (m_strings == null)
		{
			Load();
		}

		string text;
		if (key != null && m_strings.TryGetValue(key, out text))
		{
			return text;
		}
		return key;
	}

	private static void Load()
	{
		m_strings = new Dictionary<string, string>();

		TextAsset file = Resources.Load<TextAsset>(STRINGS_PATH);
		if (file == null)
		{
			Debug.Log("Language: no strings file at Resources/" + STRINGS_PATH);
			return;
		}

		string[] lines = file.text.TrimStart('\uFEFF').Split('\n');
		for (int i = 0; i < lines.Length; i++)
		{
			string line = lines[i].TrimEnd('\r');
			int split = line.IndexOf('=');
			if (line.StartsWith("#") || split <= 0)
			{
				continue;
			}
			m_strings[line.Substring(0, split).Trim()] = line.Substring(split + 1).Replace("\\n", "\n");
		}
	}
}
