using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Offered once per mission when health runs out: continue after a rewarded video, or end the
/// mission.
/// </summary>
public class ContinuePopup : UIPanel
{
	public Button continueButton;

	public void SetupContinuePopup()
	{
		// Without a video ready only declining is possible.
		continueButton.interactable = GRRewardedAds.videoAvailable;
	}

	public void ContinueButton()
	{
		GRRewardedAds.ShowVideoAd(ContinueVideoCallback);
	}

	private void ContinueVideoCallback(bool success, bool loaded)
	{
		// The run resumes only when the video was watched to the end.
		if (success)
		{
			LevelManager.instance.StartMissionFromContinue();
		}
		else
		{
			SetupContinuePopup();
		}
	}

	public void NoContinue()
	{
		gameObject.SetActive(false);
		LevelManager.NoContinue();
	}

	/// <summary>
	/// The popup lives on the game panel, which forwards back to NoContinue itself.
	/// </summary>
	public override bool BackButtonPressed()
	{
		NoContinue();
		return true;
	}
}
