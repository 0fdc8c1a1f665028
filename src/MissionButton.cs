/*
 * Shows one mission slot on the main menu. SetButton stores the active mission data and fills in
 * the title, description, number and an XP-and-difficulty label tinted by difficulty, then calls
 * SetAvailableTimer. While the button is disabled, Update calls SetAvailableTimer every frame. A
 * successful rewarded video, or the context-menu command, sets the slot's available time to now in
 * PlayerStats and runs the timer check again.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public partial class MissionButton : MonoBehaviour {
	
	/// <summary>
	/// Gets the XP and then the localized difficulty; for example, 50 and Hard give "50xp" followed
	/// by the text for key HARD.
	/// </summary>
	private const string XP_DIFFICULTY_STRING = "{0}xp {1}";
	
	//diff button colors
	public Color easyColor;
	public Color mediumColor;
	public Color hardColor;
	
	public Button button;
	public Text missionTitle;
	public Text missionDesc;
	public Text missionNumber;
	public Text missionDifficulty;
	
	private int m_missionButtonIndex;
	private MissionData m_missionData;
	private DateTime m_availableTime;
	private ActiveMissionData m_activeMissionData;
	
	public Text m_availableTimeText;
	public Text m_availableText;
	public VideoPlayAnimation m_videoUnlockButton;
	public Text m_lockedText;
	
	public MissionData missionData
	{
		get {
			return m_missionData;
		}
	}
	
	public ActiveMissionData activeMissionData
	{
		get {
			return m_activeMissionData;
		}
	}
	
	public int missionButtonIndex
	{
		get {
			return m_missionButtonIndex;
		}
	}
	
	public Image[] missionIcons;
	
	public bool isLocked;
	
	public void SetButton(ActiveMissionData activeMissionData, MissionData data, int buttonIndex)
	{
		m_activeMissionData = activeMissionData;
		
		button.enabled = true;
		m_missionData = data;
		m_availableTime = activeMissionData.MissionAvailableTime;
		m_missionButtonIndex = buttonIndex;
		
		missionTitle.text = LevelManager.GetMissionTitle(missionData).ToUpper();
		missionDesc.text = LevelManager.GetMissionDesc(missionData);
		missionNumber.text = activeMissionData.MissionIndex.ToString();
		
		// Easy is the fallback colour for any difficulty other than Hard or Medium.
		Color diffColor = easyColor;
		
		if (m_missionData.missionDifficulty == MissionDifficulty.Hard){
			diffColor = hardColor;
		}
		else if (m_missionData.missionDifficulty == MissionDifficulty.Medium){
			diffColor = mediumColor;
		}
				
		string missionString = string.Format(XP_DIFFICULTY_STRING, m_missionData.experience.ToString(), Language.Get(m_missionData.missionDifficulty.ToString().ToUpper()));
		
		// The difficulty label is optional; when it is null, only the title gets the colour.
		if (missionDifficulty != null){
			missionDifficulty.text = missionString;
			missionDifficulty.color = diffColor;
		}
		
		missionTitle.color = diffColor;
		
		//lock logic
		SetAvailableTimer();
	}
	
	//show icon without setting availability
	private void SetIcon(MissionType type, bool on)
	{
		// Icons are indexed by the MissionType integer value. Only the matching icon turns on, and
		// passing false turns all of them off.
		for (int i = 0; i < missionIcons.Length; i++){
			if (type == (MissionType) i && on){
				missionIcons[i].enabled = true;
			}
			else {
				missionIcons[i].enabled = false;
			}
		}
	}
	
	public void SetUnavailable()
	{
		button.enabled = false;
	}
	
	private int lastSpanHours = -1;
	private int lastSpanMinutes = -1;
	private int lastSpanSeconds = -1;
	
	private void Update()
	{		
		// The timer is rechecked every frame only while the button is disabled.
		if (!button.enabled){
			SetAvailableTimer();
		}
	}
	
	/// <summary>
	/// Run from the component's context menu in the editor.
	/// </summary>
	[ContextMenu("Zero Unlock")]
	public void SetUnlockTimeToZero()
	{
		ActiveMissionData activeData = PlayerStats.GetActiveMissionData(m_missionButtonIndex);
		
		// Sets both the stored copy and the local field to now, then writes them back through
		// UpdateActiveMissionData.
		activeData.MissionAvailableTime = m_availableTime = DateTime.Now;
		
		PlayerStats.UpdateActiveMissionData(m_missionButtonIndex, activeData.MissionIndex, activeData.MissionAvailableTime);
		
		SetAvailableTimer();
	}
	
	public void WatchVideo()
	{
		GRRewardedAds.ShowVideoAd(WatchVideoCallback);
	}
	
	public void WatchVideoCallback(bool success, bool loaded)
	{
		// Only success is checked and loaded is ignored. A success unlocks the slot, counts the
		// view, and reports an analytics event and a Google Play event.
		if (success){
			SetUnlockTimeToZero();
			
			PlayerStats.PlayerVideoAdsWatchedIncrement();
			AnalyticsManager.MissionUnlockedWithVideoAdEvent();
			GRGooglePlayEvents.SubmitEvent("YOUR_VIDEO_EVENT_ID", 1);
		}
	}
}
