/*
 * Back on the pause panel resumes the game only when this panel is on top.
 */
using UnityEngine;

public class InGamePausePanel : UIPanel {

	public override bool BackButtonPressed()
	{
		if (GameManager.instance.TopUIPanel() == this){
			GameManager.instance.ResumeButton();
		}
			
		return true;
	}
}
