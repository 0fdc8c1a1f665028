using UnityEngine;

/// <summary>
/// Quit popup over the intro; back closes it.
/// </summary>
public class AskToQuitPanel : UIPanel
{
	public override bool BackButtonPressed()
	{
		GameManager.instance.CloseAskToQuit();
		return true;
	}
}
