using UnityEngine;

/// <summary>
/// One of the three rating popups (free gift, ask to rate, leave feedback); back closes them all.
/// </summary>
public class AskToRatePanel : UIPanel
{
	public void RateButton()
	{
		GameManager.instance.OpenReviewPage();
		GameManager.instance.RateGame();
	}

	public void FeedbackButton()
	{
		GameManager.instance.OpenEmailComposer();
		GameManager.instance.GiveFeedback();
	}

	public override bool BackButtonPressed()
	{
		GameManager.instance.HideAllAskForRatingPanels();
		return true;
	}
}
