using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// HUD of the tutorial run; shows the instruction of the current step.
/// </summary>
public class TutorialGamePanel : UIPanel
{
	public Text instructionText;

	/// <summary>
	/// An empty text hides the instruction.
	/// </summary>
	public void ShowInstruction(string text)
	{
		instructionText.gameObject.SetActive(!string.IsNullOrEmpty(text));
		instructionText.text = text;
	}

	/// <summary>
	/// The tutorial cannot be left with back; each step waits for its move.
	/// </summary>
	public override bool BackButtonPressed()
	{
		return true;
	}
}
