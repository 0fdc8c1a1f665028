/*
 * Drives the in-game HUD for one mission. UISetup reads the current mission data, picks the title
 * view, shows the matching intro panel and resets the hearts. After that, Update refreshes gold,
 * hearts and the progress text every tenth frame. When health drops below a heart that is still
 * drawn full, a heart drops from the ninja and the row blinks. The back button and app pause
 * decide between starting play, declining the continue and pausing, based on introPanelOn, the
 * continue popup and Time.timeScale. ApplyDescText reads m_missionData, which UISetup sets.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Text;

public class GamePanel : UIPanel {
	
	public Text goldText;
	public InGameLifeHeart[] healthImage;
	
	public Text missionTitle;
	public Text missionDesc;
    public Image endlessTitleImage;
	
	/// <summary>
	/// Last values shown on screen; UpdateInfo rewrites the text or hearts only when
	/// PlayerMissionData differs from these.
	/// </summary>
	private int goldCount = 0;
	private int healthCount = 0;
	private StringBuilder descBuilder = new StringBuilder();

	private MissionData m_missionData;

	public GameMissionIntroPanel introPanelAssassination;
	public GameMissionIntroPanel introPanelEspionage;
	public GameMissionIntroPanel introPanelInfiltration;
	public GameMissionIntroPanel introPanelSabotage;
	public GameMissionIntroPanel introPanelWandering;
	public GameMissionIntroPanel introPanelEndless;

	public ContinuePopup continuePanel;
	public ContinueCountdownPanel continueCountdownPanel;

	/// <summary>
	/// True from SetIntroPanel until HideIntroPanels; BackButtonPressed and OnApplicationPause read
	/// it.
	/// </summary>
	private bool introPanelOn = false;

	public GameObject heartDropPrefab;

	/// <summary>
	/// Remaining blink cycles. BlinkHearts resets it to 3, so a hit during a blink lengthens the
	/// running blink instead of starting a second coroutine.
	/// </summary>
	private int heartBlinkCount = 0;
	private bool heartIsBlinking = false;

	/// <summary>
	/// Handle to the running HeartBlink, kept so UISetup and BlinkHearts can stop it.
	/// </summary>
	private Coroutine heartCoroutine;

	public void UISetup()
	{
		m_missionData = LevelManager.GetMissionData();

        if (m_missionData.missionType == MissionType.Endless)
        {
            endlessTitleImage.gameObject.SetActive(true);
            missionTitle.gameObject.SetActive(false);
        }else{
            endlessTitleImage.gameObject.SetActive(false);
            missionTitle.gameObject.SetActive(true);
		    missionTitle.text = LevelManager.GetMissionTitle(m_missionData);
        }

		// Hearts past the current health are deactivated, so health at setup becomes the number of
		// visible slots.
		DeactivateUnusedHearts();
		ApplyDescText(missionDesc);

		HideIntroPanels();
		SetIntroPanel();

		UpdateInfo();

		// A blink stopped mid-cycle can leave hearts hidden, so after stopping it every heart
		// image is shown again.
		heartIsBlinking = false;
		if (heartCoroutine != null){
			StopCoroutine(heartCoroutine);
		}

		for (int i = 0; i < healthImage.Length; i++){
			healthImage[i].HideImage(false);
		}
	}

	private void HideIntroPanels()
	{
		introPanelAssassination.gameObject.SetActive(false);
		introPanelEspionage.gameObject.SetActive(false);
		introPanelInfiltration.gameObject.SetActive(false);
		introPanelSabotage.gameObject.SetActive(false);
		introPanelEndless.gameObject.SetActive(false);
		introPanelWandering.gameObject.SetActive(false);
		continuePanel.gameObject.SetActive(false);
		continueCountdownPanel.gameObject.SetActive(false);

		introPanelOn = false;
	}

	private void SetIntroPanel()
	{
		// Set before the switch, so the flag is on whichever intro panel is chosen.
		introPanelOn = true;

		switch (m_missionData.missionType){
		
		case MissionType.Assassination:
			introPanelAssassination.gameObject.SetActive(true);
			introPanelAssassination.SetText(string.Format(Language.Get("MISSION_ASSASSINATION_DESC"), m_missionData.goal));
			break;
			
		case MissionType.Espionage:
			introPanelEspionage.gameObject.SetActive(true);
			introPanelEspionage.SetText(string.Format(Language.Get("MISSION_ESPIONAGE_DESC"), m_missionData.goal));
			break;
			
		case MissionType.Infiltration:
			introPanelInfiltration.gameObject.SetActive(true);
			// The infiltration goal is shown times 10, so goal 25 displays 250; ApplyDescText uses
			// the same factor.
			introPanelInfiltration.SetText(string.Format(Language.Get("MISSION_INFILTRATION_DESC"), m_missionData.goal * 10));
			break;
			
		case MissionType.Sabotage:
			introPanelSabotage.gameObject.SetActive(true);
			introPanelSabotage.SetText(string.Format(Language.Get("MISSION_SABOTAGE_DESC"), m_missionData.goal));
			break;
			
		case MissionType.Wandering:
			introPanelWandering.gameObject.SetActive(true);
			introPanelWandering.SetText(string.Format(Language.Get("MISSION_WANDERING_DESC"), m_missionData.goal));
			break;
			
		case MissionType.Endless:
		// Any mission type without its own case falls back to the endless intro, which shows the
		// high score.
		default:
			introPanelEndless.gameObject.SetActive(true);
			introPanelEndless.SetText(string.Format(Language.Get("BEST_HIGH_SCORE"), PlayerStats.EndlessHighScore));
			break;
		}
	}

	/// <summary>
	/// Hides the intro and continue panels and sets the time scale to 1 so play runs;
	/// BackButtonPressed calls this while the intro is up with time stopped.
	/// </summary>
	public void StartPlayingButton()
	{
		HideIntroPanels();
		Time.timeScale = 1;
	}

	public void SetActive(bool active){
		gameObject.SetActive(active);
	}

	public void ShowContinuePopup()
	{
		continuePanel.SetupContinuePopup();
		continuePanel.gameObject.SetActive(true);
	}

	public void HideContinuePopup()
	{
		continuePanel.gameObject.SetActive(false);
	}

	public void StartContinueCountdown()
	{
		continueCountdownPanel.gameObject.SetActive(true);
		continueCountdownPanel.StartCountdown();
	}

	public void Update () {
		// Refreshing on every 10th frame keeps string formatting out of most frames; at 60 fps
		// that is 6 refreshes a second.
		if (Time.frameCount % 10 == 0){
			UpdateInfo();
		} 
	}
	
	/// <summary>
	/// Each call resets the count to 3; a new coroutine starts only when no blink is running.
	/// </summary>
	public void BlinkHearts()
	{
		heartBlinkCount = 3;

		if (!heartIsBlinking)
		{
			if (heartCoroutine != null){
				StopCoroutine(heartCoroutine);
			}

			heartCoroutine = StartCoroutine(HeartBlink());
		}
	}

	/// <summary>
	/// Each cycle hides the hearts for 0.12 s and shows them for 0.12 s in scaled time, so 3 cycles
	/// take about 0.72 s. The hearts always end shown.
	/// </summary>
	private IEnumerator HeartBlink()
	{
		heartIsBlinking = true;
		while (heartBlinkCount > 0)
		{
			BlinkHearts(true);
			yield return new WaitForSeconds(.12f);
			BlinkHearts(false);
			yield return new WaitForSeconds(.12f);

			heartBlinkCount -= 1;
		}

		BlinkHearts(false);
		heartIsBlinking = false;
	}

	private void BlinkHearts(bool blink)
	{
		for (int i = 0; i < healthImage.Length; i++)
		{
			// Only active hearts are toggled, so deactivated slots stay hidden.
			if (healthImage[i].isActiveAndEnabled){
				healthImage[i].HideImage(blink);
			}
		}
	}
	
	private void UpdateInfo()
	{
		ApplyDescText(missionDesc);

		if (goldCount != PlayerMissionData.Gold){
			goldCount = PlayerMissionData.Gold;
			goldText.text = goldCount.ToString();
		}

		// Hearts below the health index are drawn full and the rest empty. A heart that turns from
		// full to empty drops a heart and blinks; for example, health going from 3 to 2 does this
		// once for index 2. After that, IsHeartFull is false, so later passes do not repeat it.
		if (healthCount != PlayerMissionData.Health)
		{
			healthCount = PlayerMissionData.Health;
			
			for (int i = 0; i < healthImage.Length; i++){
				if (i < healthCount){
					healthImage[i].SetHeart(true);
				}
				else{
					if (healthImage[i].isActiveAndEnabled && healthImage[i].IsHeartFull())
					{
						DropHeart(Ninja.NinjaPosition());
	
						BlinkHearts();
					}
			
					healthImage[i].SetHeart(false);
				}
			}
		}
	}

	private void DeactivateUnusedHearts()
	{
		for (int i = 0; i < healthImage.Length; i++){
			// For example, health 3 with 5 images leaves slots 3 and 4 inactive.
			if (i < PlayerMissionData.Health){
				healthImage[i].gameObject.SetActive(true);
			}
			else{
				healthImage[i].gameObject.SetActive(false);
			}
		}
	}
	
	private void ApplyDescText(Text text)
	{
		// The shared builder is cleared before each refill; a mission type with no case below
		// yields an empty string.
		descBuilder.Remove(0, descBuilder.Length);

		switch(m_missionData.missionType){

		case MissionType.Assassination:
			descBuilder.Append(string.Format(Language.Get("INGAME_ASSASSINATION_DESC"), LevelManager.SoldiersKilled.ToString(), m_missionData.goal));
			break;
			
		case MissionType.Espionage:
			descBuilder.Append(string.Format(Language.Get("INGAME_ESPIONAGE_DESC"), LevelManager.Scrolls.ToString(), m_missionData.goal));
			break;
			
		case MissionType.Infiltration:
			// The goal times 10, as a float, is passed both to the distance query and to the
			// displayed target.
			descBuilder.Append(string.Format(Language.Get("INGAME_INFILTRATION_DESC"), LevelManager.GetInfiltrationDistance((m_missionData.goal * 10f)), (m_missionData.goal * 10f)));
			break;
			
		case MissionType.Sabotage:
			descBuilder.Append(string.Format(Language.Get("INGAME_SABOTAGE_DESC"), LevelManager.CrushedBridges.ToString(), m_missionData.goal));
			break;
			
		case MissionType.Wandering:
			descBuilder.Append(string.Format(Language.Get("INGAME_WANDERING_DESC"), LevelManager.Shrines.ToString(), m_missionData.goal));
			break;

		case MissionType.Endless:
			descBuilder.Append(string.Format(Language.Get("INGAME_ENDLESS_DESC"), LevelManager.GetTravelDistance()));
			break;
		}

		text.text = descBuilder.ToString();
	}

	public override bool BackButtonPressed()
	{
		// Checked in order: intro with time stopped starts play, then an open continue popup is
		// declined, otherwise the game pauses. The method returns true on every path.
		if (introPanelOn && Time.timeScale == 0){
			StartPlayingButton();
		}
		else if (continuePanel.isActiveAndEnabled) {
			continuePanel.NoContinue();
		}
		else {
			GameManager.instance.PauseButton();
		}
		
		return true;
	}
	
	private void DropHeart(Vector3 position)
	{
		// Spawned through TrashMan at the given position with default rotation; the prefab needs a
		// Rigidbody2D, because it is read straight after.
		GameObject heart = TrashMan.spawn(heartDropPrefab, position, default(Quaternion));
		Rigidbody2D rb = heart.GetComponent<Rigidbody2D>();
		
		// Force of (-50, 150), pushing the heart up and to the left.
		rb.AddForce((Vector2.up * 150) + (Vector2.left * 50));
	}
	
	void OnApplicationPause(bool paused)
	{
		// Pauses when the app is backgrounded during running play, but not while the continue
		// popup or the intro is up.
		if (paused && Time.timeScale != 0){
			if (!continuePanel.isActiveAndEnabled && !introPanelOn){
				GameManager.instance.PauseButton();
			}
		}
	}
}
