using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// End of an endless run: distance, best distance and gold. A single static instance lets
/// ShowNextButton be called without a reference, as WinPanel does.
/// </summary>
public class EndlessFinishPanel : UIPanel
{
	static EndlessFinishPanel instance;

	public Text distanceText;
	public Text bestText;
	public Text coinSummary;
	public GameObject newHighScore;
	public GameObject nextButton;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	public void UpdateEndlessPanel(MissionData missionData, bool newHighScore)
	{
		// The next button stays hidden until the overlay has finished.
		nextButton.SetActive(false);
		this.newHighScore.SetActive(newHighScore);

		distanceText.text = string.Format(Language.Get("INGAME_ENDLESS_DESC"), LevelManager.GetTravelDistance());
		// The high score was already submitted, so a new best shows the distance just run.
		bestText.text = string.Format(Language.Get("BEST_HIGH_SCORE"), PlayerStats.EndlessHighScore);
		coinSummary.text = PlayerMissionData.Gold.ToString();
	}

	public static void ShowNextButton()
	{
		instance.nextButton.SetActive(true);
	}

	public void NextButton()
	{
		GameManager.instance.InGameToUpdate();
	}

	/// <summary>
	/// The panel is not on the panel stack, so it reads the back key itself; back works once next
	/// is offered.
	/// </summary>
	public override bool BackButtonPressed()
	{
		if (nextButton.activeSelf)
		{
			NextButton();
		}
		return true;
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			BackButtonPressed();
		}
	}
}
