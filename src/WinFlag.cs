using UnityEngine;

/// <summary>
/// End of an infiltration run, placed in the win section: the ninja running through it raises its
/// win flag, which LevelManager turns into the mission win.
/// </summary>
public class WinFlag : LevelItem
{
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.layer == (int)GameLayers.localPlayer)
		{
			Ninja ninja = other.GetComponent<Ninja>();

			if (ninja != null)
			{
				ninja.TriggerWinFlag();
			}
		}
	}
}
