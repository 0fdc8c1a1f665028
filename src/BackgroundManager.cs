/*
 * Shows one of six level backgrounds and hides the rest. Each static setter goes through a single
 * static instance to Show, so the setters need this component's Awake to have run first.
 */
using UnityEngine;

/// <summary>
/// Shows the level background of the current mission type and hides the others.
/// </summary>
public class BackgroundManager : MonoBehaviour
{
	public GameObject templeBackground;
	public GameObject villageBackground;
	public GameObject bambooBackground;
	public GameObject gardenBackground;
	public GameObject fujiBackground;
	public GameObject forestBackground;

	/// <summary>
	/// Each Awake overwrites this, so with several instances the last to wake is the one the
	/// setters change.
	/// </summary>
	private static BackgroundManager m_instance;

	void Awake()
	{
		m_instance = this;
	}

	public static void SetTempleBackground()
	{
		m_instance.Show(m_instance.templeBackground);
	}

	public static void SetVillageBackground()
	{
		m_instance.Show(m_instance.villageBackground);
	}

	public static void SetBambooBackground()
	{
		m_instance.Show(m_instance.bambooBackground);
	}

	public static void SetGardenBackground()
	{
		m_instance.Show(m_instance.gardenBackground);
	}

	public static void SetFujiBackground()
	{
		m_instance.Show(m_instance.fujiBackground);
	}

	public static void SetForestBackground()
	{
		m_instance.Show(m_instance.forestBackground);
	}

	/// <summary>
	/// Matches by reference, so an object that is not one of the six fields hides all six;
	/// SetFujiBackground leaves only fujiBackground active.
	/// </summary>
	private void Show(GameObject background)
	{
		templeBackground.SetActive(background == templeBackground);
		villageBackground.SetActive(background == villageBackground);
		bambooBackground.SetActive(background == bambooBackground);
		gardenBackground.SetActive(background == gardenBackground);
		fujiBackground.SetActive(background == fujiBackground);
		forestBackground.SetActive(background == forestBackground);
	}
}
