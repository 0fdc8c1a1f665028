using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stack of the panels on screen, last pushed on top.
/// </summary>
public class UIPanelManager
{
	private static UIPanelManager m_instance;

	private List<UIPanel> m_panels = new List<UIPanel>();

	public static UIPanelManager Instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = new UIPanelManager();
			}
			return m_instance;
		}
	}

	/// <summary>
	/// A panel already on the stack moves to the top, so it is never held twice.
	/// </summary>
	public void PushPanel(UIPanel panel)
	{
		m_panels.Remove(panel);
		m_panels.Add(panel);
	}

	/// <summary>
	/// Removes the panel wherever it is; a panel not on the stack is ignored.
	/// </summary>
	public void PopPanel(UIPanel panel)
	{
		m_panels.Remove(panel);
	}

	public UIPanel TopPanel()
	{
		if (m_panels.Count == 0)
		{
			return null;
		}
		return m_panels[m_panels.Count - 1];
	}

	public void Clear()
	{
		m_panels.Clear();
	}

	/// <summary>
	/// Asks the panels from the top down until one reports the press handled.
	/// </summary>
	public void BackButtonPressed()
	{
		List<UIPanel> panels = new List<UIPanel>(m_panels);
		for (int i = panels.Count - 1; i >= 0; i--)
		{
			if (panels[i] != null && panels[i].BackButtonPressed())
			{
				return;
			}
		}
	}
}
